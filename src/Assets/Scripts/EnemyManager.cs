/*
 * Runs the wave loop and the game-over state. While isgameover is true, which it is at startup,
 * time is frozen and the hint is shown until Space resets level, score and enemies. Whenever the
 * live enemy count reaches zero, a new wave is scheduled, and wave n spawns n enemies at jittered
 * positions picked from eight fixed spots and parented under this object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyManager : MonoBehaviour
{
    [SerializeField]
    private int enemycount;
    public int score;
    public int level;
    public Text texthint;
    public float newWaveWaitingTime = 1.5f;


    public bool isgameover = true; // 游戏是否结束
    private CameraControll cam;

    private int respawnSpotNum = 8;
    private List<Vector2> spawnSpots;

    public GameObject enemy;


    private bool iswaiting;
    private void Awake()
    {
        cam = GameObject.Find("Main Camera").GetComponent<CameraControll>();
    }
    // Start is called before the first frame update
    void Start()
    {
        spawnSpots = new List<Vector2>(respawnSpotNum);

        spawnSpots.Add(new Vector2(0, 0));
        spawnSpots.Add(new Vector2(-7, 8));
        spawnSpots.Add(new Vector2(7, 8));
        spawnSpots.Add(new Vector2(7, -7));

        spawnSpots.Add(new Vector2(20, 0));
        spawnSpots.Add(new Vector2(-20, 0));
        spawnSpots.Add(new Vector2(20, 10));
        spawnSpots.Add(new Vector2(-20, 10));
    }

    private void LateUpdate()
    {
        if(isgameover) // 游戏结束
        {
            Time.timeScale = 0f; // 游戏暂停
            texthint.enabled = true; // 启动hint提示

            if(Input.GetKey(KeyCode.Space))
            {
                isgameover = false;
                texthint.enabled = false;
                ResetGame();
            }
        }
        else
        {
            Time.timeScale = 1f;
        }


        if(enemycount <= 0 && !iswaiting)
        {
            // iswaiting keeps this from queuing another SpawnNewWave every frame until the
            // scheduled one runs.
            iswaiting = true;
            Invoke("SpawnNewWave", newWaveWaitingTime);
        }



    }

    public void SpawnEnemy(int nums)
    {
        int offset = 1;
        for (int n = 0;n < nums; n++)
        {
            // Random.value 0.3 gives floor(2.4) = 2, the spot (7, 8).
            int randspot = (int)Mathf.Floor(Random.value * respawnSpotNum);


            // With int arguments Random.Range excludes the upper bound, so each axis shifts by -1
            // or 0.
            Vector2 respawnpos = new Vector2(Random.Range(-offset, offset), Random.Range(-offset, offset));
            respawnpos += spawnSpots[randspot];


            GameObject ins = Instantiate(enemy, respawnpos, Quaternion.identity);
            enemycount += 1;
            // Parenting keeps the world position and lets ResetGame find every spawned enemy among
            // the children.
            ins.transform.SetParent(transform, true);
        }
    }

    public void SpawnNewWave()
    {


        level++;
        SpawnEnemy(level);
        iswaiting = false;
        cam.CallShake(0.3f, 1f);

    }

    public void RemoveEnemy(GameObject removed)
    {
        Destroy(removed);
        enemycount -= 1;
    }

    public void ResetGame()
    {
        level = 0;
        score = 0;
        // Destroy takes effect at the end of the frame, so childCount stays fixed and the loop
        // reaches every child, lowering enemycount once for each.
        for (int n = 0; n < transform.childCount; n++)
        {
            var del = transform.GetChild(n);
            Destroy(del.gameObject);
            enemycount -= 1;
        }
    }
}
