/*
 * Spawns pooled enemies near registered spawn points, one at a time, after a start delay. Awake
 * stores the singleton, finds the player object and schedules starenemy. Update then starts a
 * SpawnObject coroutine whenever no spawn is pending and the online, per-map and per-wave counts
 * allow it. SpawnPoint components fill spawnPointsx, and each wave's cap is read from
 * Controll_game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Controll_map : MonoBehaviour
{
    public static Controll_map instance;
    private GameObject playerOBJ;
    public Map mMap;

    public bool playdie = false;
    public bool check_stop;


    public GameObject[] OBJEnemy;

    [SerializeField] private float minTime;
    [SerializeField] private float maxTime;
    private Vector3 randomVec;
    public bool isSpawning;
    public List<Transform> spawnPointsx = new List<Transform>();
    private float radius = 1f;

    GameObject boxOBJ;

    /// <summary>
    /// SL_Enemyok counts spawns and is compared with SL_EnemyMap. SL_EnemyOnline is capped at 10 by
    /// both Update and SpawnObject. slOneWave is compared with the current wave's entry in
    /// slwaveJson. This class only ever increments them.
    /// </summary>
    public int SL_EnemyMap;
    public int SL_EnemyOnline;
    public int SL_Enemyok;
    public int slOneWave;

    public bool checkbg;


    [Header("---notificationWave---")]public int IDmap;
    public int IDLV;

    private bool okEnemy;



    void Awake()
    {

        instance = this;
        playerOBJ = GameObject.Find("Control_play").gameObject;

        // okEnemy gates Update, so nothing spawns during the first 3.5 seconds after Awake.
        Invoke("starenemy", 3.5f);


    }

    void starenemy(){
        okEnemy = true;
    }

    void Start()
    {
        
    }

    void Update()
    {
        

        if (!playdie && okEnemy) {
            if (!isSpawning) {
                if (SL_EnemyOnline < 10) {
                    if (SL_Enemyok <= SL_EnemyMap) {
                        // intWave is used as 1-based: wave 1 reads slwaveJson[0].
                        if (slOneWave < Controll_game.instance.slwaveJson[Controll_game.instance.intWave-1]) {
                            // isSpawning is set before the coroutine starts, so later frames don't
                            // start a second spawn while this one waits. SpawnObject clears it
                            // after placing an enemy.
                            isSpawning = true;
                            int indexRandom = Random.Range(0, OBJEnemy.Length);
                            StartCoroutine(SpawnObject(indexRandom, Random.Range(minTime, maxTime)));
                        }
                    }
                }
            }
        }
    }

    IEnumerator SpawnObject(int index, float seconds) {
        yield return new WaitForSeconds(seconds);
        
        // The counts and check_stop are checked again because they may change during the random
        // wait.
        if (!check_stop) {
            if (SL_Enemyok < SL_EnemyMap) {
                if (SL_EnemyOnline < 10) {
                    SL_Enemyok += 1;
                    SL_EnemyOnline += 1;
                    slOneWave += 1;
                    // spawnPointsx must not be empty. Example: with 4 points, GetRandom returns 0
                    // to 3, and the enemy lands within radius 1 of the chosen point.
                    randomIntTwo = GetRandom(spawnPointsx.Count);
                    randomVec = GetRandomVector(spawnPointsx[randomIntTwo].transform.position);

                    // The pooled enemy may be reused, so its AI target and state are set again
                    // before it acts.
                    boxOBJ = PoolsControll.GetObjectPool(OBJEnemy[index]);
                    boxOBJ.transform.position = randomVec;
                    boxOBJ.GetComponent<StickmanAI>().targetPlay = playerOBJ.transform;
                    boxOBJ.GetComponent<StickmanAI>().resetEnemy();


                    boxOBJ.GetComponent<MoveAI>().target = playerOBJ.transform;
                    
                    boxOBJ.GetComponent<MoveAI>().map(Controll_game.instance.rd);

                    isSpawning = false;
                }

            
            }
        }
    }

    int randomIntTwo;
    private int GetRandom(int count)
    {
        return Random.Range(0, count);
    }

    Vector3 GetRandomVector(Vector3 vec)
    {
        Vector3 mRanVec = Random.insideUnitSphere * radius + vec;
        return mRanVec;
    }

}
