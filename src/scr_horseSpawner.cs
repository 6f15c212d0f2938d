/*
 * Spawns horses at the spawn point while no boss fight is active, up to maxHorses at once. Each
 * horse gets a random vertical offset, and spawns come roughly 0.4 to 1.2 seconds apart. Every new
 * horse receives the spurt limit, speed variation and player camera. The live count goes up here
 * and down through RemoveHorse.
 */
using UnityEngine;

class scr_horseSpawner : MonoBehaviour {
    static scr_horseSpawner instance = null;
    public static scr_horseSpawner Instance {
        get { return instance; }
    }

    public GameObject horse;
    public Transform spurtLimit;

    public float speedVariation;

    public int maxHorses = 5;

    public Camera playerCamera;

    public Transform horseParent;
    public Transform spawnPoint;
    public float yVariation = 0f;

    private int horseAmount = 0;

    private float spawnTime = 0.8f;
    private float nextSpawn = 0f;

    // Use this for initialization
	void Start () {
        nextSpawn = 0f;
        instance = this;
	}

    // Update is called once per frame
    void Update()
    {
        if (scr_bossManager.Instance.BossFightActive())
            return;

        HandleSpawn();
    }

    void HandleSpawn()
    {
        // nextSpawn starts at 0, so the first horse appears on the first Update.
        if(horseAmount < maxHorses && Time.time >= nextSpawn)
        {
            GameObject newHorse = (GameObject)Instantiate(horse, 
                new Vector3(spawnPoint.position.x, spawnPoint.position.y + Random.Range(-yVariation, yVariation), spawnPoint.position.z),
                new Quaternion(0, 0, 0, 0));

            if (horseParent != null)
            {
                newHorse.transform.parent = horseParent;
            }

            scr_horse script = newHorse.GetComponent<scr_horse>();
            script.spurtLimit = spurtLimit;
            script.speedVariation = speedVariation;
            scr_enemy_base enemyBase = newHorse.GetComponentInChildren<scr_enemy_base>();
            enemyBase.playerCamera = playerCamera;
            AddHorse();
            // 0.8 plus up to 0.4 either way gives the next spawn 0.4 to 1.2 seconds later.
            nextSpawn = Time.time + spawnTime + Random.Range(-0.4f, 0.4f);
        }
    }

    public Vector3 GetSpawnPoint()
    {
        return spawnPoint.position;
    }

    public void AddHorse()
    {
        horseAmount++;
    }

    public void RemoveHorse()
    {
        // The count is not clamped, so extra calls push it below zero and allow more horses than
        // maxHorses.
        horseAmount--;
    }
}
