/*
 * Touching the obelisk shows the saved wave as "Wave level - stage", opens its panel and freezes
 * the player until GameManagerCamp.BackCamp closes it.
 */
using UnityEngine;
using TMPro;

public class ObeliskWarp : MonoBehaviour
{
    public GameObject obeliskUI;
    public PlayerCamp player;
    private Data data;
    public TextMeshProUGUI textWave;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        data = GameObject.Find("Data").GetComponent<Data>();
        textWave.text = "Wave "+ data.waveLevel.ToString() + " - " + data.waveStage.ToString();
        player.inUI = true;
        obeliskUI.SetActive(true);
    }
}
