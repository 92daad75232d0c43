/*
 * Moves the camera each late frame toward a point between the player and the mouse cursor, then
 * adds a fading random shake that other scripts start through CallShake. Both stop while
 * EnemyManager reports game over.
 */
using UnityEngine;

public class CameraControll : MonoBehaviour
{
    public Transform Player;

    private Vector3 targetdirection;

    private Vector3 targetpos;

    public float focusdist;

    public float focusspeed;


    private EnemyManager enemyManager;


    public Camera cam;
    // Shake控制
    public float shakeRange;
    public float shakeTime;
    private float shakeTimer;

    private void Awake()
    {
        enemyManager = GameObject.Find("EnemyManager").GetComponent<EnemyManager>();
        cam = GetComponent<Camera>();
    }

    private void LateUpdate()
    {

        if (enemyManager.isgameover)
        {
            return;
        }

        //控制相机移动
        targetpos = focusdist * Player.transform.position + (1 - focusdist) * Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // targetpos blends the two points: with focusdist 0.8 it lies 80% of the way toward the
        // player, and z is zeroed so the camera keeps its own depth.
        targetdirection = targetpos - gameObject.transform.position;
        targetdirection.z = 0;
        // Each frame closes the fraction focusspeed of the gap, e.g. 0.1 of a 10-unit gap moves 1
        // unit.
        gameObject.transform.position += targetdirection * focusspeed;

        UpdateShake();
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        
    }

    void UpdateShake()
    {
        if (shakeTimer > 0)
        {
            shakeTimer -= Time.deltaTime;
            // 根据需求生成随机值改变相机位置（基于原位置）
            float x = Random.Range(-1f, 1f) * shakeRange * shakeTimer / shakeTime;
            // The offset shrinks linearly with the time left: after CallShake(0.2, 0.3) and 0.15
            // s, each axis moves at most 0.1, and the next follow step pulls the camera back.
            float y = Random.Range(-1f, 1f) * shakeRange * shakeTimer / shakeTime;

            transform.position = transform.position + new Vector3(x, y);
        }
        else
        {
            shakeTimer = 0;
        }
    }

    public void CallShake(float shakeStrength, float duration)
    {
        shakeRange = shakeStrength;
        shakeTime = duration;
        shakeTimer = shakeTime;
    }
}
