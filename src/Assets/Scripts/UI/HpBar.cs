/*
 * Shows the player's hp each late frame as a bar fill and an "hp / maxhp" label.
 */
using UnityEngine;
using UnityEngine.UI;

public class HpBar : MonoBehaviour
{

    private PlayerAgent player;

    private Image hpbar;

    private Text hptext;
    private void Awake()
    {
        player = GameObject.Find("Player").GetComponent<PlayerAgent>();
        hpbar = transform.Find("Bar").GetComponent<Image>();
        hptext = transform.Find("TextHp").GetComponent<Text>();
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    void LateUpdate()
    {
        // The float cast avoids integer division: 30 of 100 hp gives 0.3 instead of 0.
        hpbar.fillAmount = (float)player.hp / player.maxhp;
        hptext.text = player.hp.ToString() + " / " +  player.maxhp.ToString();
    }
}
