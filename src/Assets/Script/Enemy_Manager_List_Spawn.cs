/*
 * Spawns one soldier at each spawn point at startup and records each in enemylist as an
 * EnemyBaseClass, holding the instance, its index and two-point patrol data derived from its spawn
 * position.
 */
using UnityEngine;
using System.Collections.Generic;

public class Enemy_Manager_List_Spawn : MonoBehaviour {
    
    public GameObject enemy_instantiate;
    public GameObject prefab_soldier;
    public Transform[] spawnPoints;
    public List<EnemyBaseClass> enemylist;
    public float spawnTime = 5f;
    private int point_length;
    private int enemy_count=0;

    /// <summary>
    /// Patrol data runs from the spawn position to a point 100 units along world z. A spawn at
    /// (5,0,10) gives a second target of (5,0,110), forvector (0,0,100) and bakvector (0,0,-100).
    /// </summary>
    public class EnemyBaseClass
    {
        public GameObject enemyobject;
        public Vector3 targetposition1;
        public Vector3 targetposition2;
        public Vector3 forvector;
        public Vector3 bakvector;
        public int forwardcount;
        public int backwardcount;
        public bool movefor;
        public bool movebak;
        public bool IsDead;
        public int id;
        public bool IsShooting;
        public bool Reset;

        public EnemyBaseClass(GameObject obj,int id)
        {
            this.enemyobject = obj;
            this.id = id;
            targetposition1 = obj.transform.position;
            targetposition2 = obj.transform.position + new Vector3(0,0,100);
            forvector = targetposition2 - targetposition1;
            bakvector = (targetposition1 - targetposition2);
            movefor = true;
            movebak = false;
            forwardcount = 0;
            backwardcount = 0;
            IsDead = false;
            IsShooting = false;
            Reset = false;
        }
    }

    void Start()
    {
        point_length=spawnPoints.Length;
        enemylist = new List<EnemyBaseClass>();
        // Set on the prefab before instancing, so every spawned copy has its vertical position
        // frozen.
        prefab_soldier.GetComponent<Rigidbody>().constraints=RigidbodyConstraints.FreezePositionY;
        Spawn();
    }

    void Spawn()
    {
        // enemy_count is never reset, so calling Spawn again adds nobody. The id matches the spawn
        // point index.
        while(enemy_count<point_length)
        {
            enemy_instantiate = Instantiate (prefab_soldier, spawnPoints[enemy_count].position, spawnPoints[enemy_count].rotation);
            // Instances are named by index: "0", "1", and so on.
            enemy_instantiate.name=enemy_count.ToString();
            EnemyBaseClass obj = new EnemyBaseClass(enemy_instantiate,enemy_count);
            enemylist.Add(obj);
            enemy_count++;
        }
    }
}
