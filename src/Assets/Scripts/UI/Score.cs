/*
 * Rewrites the score label from EnemyManager every late frame, e.g. "Score: 3000" after three
 * kills.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
    private EnemyManager enemyManager;

    private Text scoretext;
    private void Awake()
    {
        enemyManager = GameObject.Find("EnemyManager").GetComponent<EnemyManager>();
        scoretext = GetComponent<Text>();
    }
    void LateUpdate()
    {
        scoretext.text = "Score: " + enemyManager.score.ToString();
    }
}
