/*
 * Upgrade shop in the camp. Touching the object opens the panel, freezes the player through inUI,
 * and shows costs and levels computed from the shared Data. Each purchase handler subtracts the
 * current cost from Data.gold, raises one level, recomputes that cost and refreshes its labels.
 * ButtonVisible then shows only the buttons the gold can pay for and saves Data to disk. Costs
 * live in private fields, so SetValueUI must run before any purchase.
 */
using UnityEngine;
using TMPro;

public class GeneralUpgrade : MonoBehaviour
{
    public GameObject generalUpgradeUI;
    private Data data;

    [Header("Texte")]
    public TextMeshProUGUI textGold;
    public TextMeshProUGUI textDamageCost;
    public TextMeshProUGUI textAttackSpeedCost;
    public TextMeshProUGUI textLifeBaseCost;
    public TextMeshProUGUI textSorcererAddCost;
    public TextMeshProUGUI textDamageLv;
    public TextMeshProUGUI textAttackSpeedLv;
    public TextMeshProUGUI textLifeBaseLv;
    public TextMeshProUGUI textSorcererAddLv;

    private int damageCost;
    private int attackSpeedCost;
    private int lifeBaseCost;
    private int sorcererAddCost;

    [Header("Bouton")]
    public GameObject damageUpgrade;
    public GameObject attackSpeedUpgrade;
    public GameObject lifeUpgrade;
    public GameObject sorcererUpgrade;
    [Header("Player")]
    public PlayerCamp player;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        data = GameObject.Find("Data").GetComponent<Data>();
        player.inUI = true;
        generalUpgradeUI.SetActive(true);
        SetValueUI();

    }

    /// <summary>
    /// Counterpart to the collision handler, releasing the player's movement.
    /// </summary>
    public void Close()
    {
        player.inUI = false;
        generalUpgradeUI.SetActive(false);
    }

    public void SetValueUI()
    {
        // Example: damage Lv 3 costs 40, attack speed Lv 3 costs 70, base life Lv 2 costs 15, and
        // adding a sorcerer with 2 owned costs 2000.
        damageCost = 10+ data.sorcererDamageLv*10;
        attackSpeedCost = 10 + data.sorcererAttackSpeedLv * 20;
        lifeBaseCost = 5 + data.lifeBaseLv*5;
        sorcererAddCost = data.nbSorcerer*500*data.nbSorcerer;

        textGold.text = data.gold.ToString();
        textDamageCost.text = damageCost.ToString();
        textAttackSpeedCost.text = attackSpeedCost.ToString();
        textLifeBaseCost.text = lifeBaseCost.ToString();
        textSorcererAddCost.text = sorcererAddCost.ToString();

        textDamageLv.text = "Lv." + data.sorcererDamageLv.ToString();
        textAttackSpeedLv.text = "Lv." + data.sorcererAttackSpeedLv.ToString();
        textLifeBaseLv.text = "Lv." + data.lifeBaseLv.ToString();
        textSorcererAddLv.text = "Nb." +data.nbSorcerer.ToString();

        // Attack speed stops at level 90, where the turret interval 1 - 0.01 × 90 reaches its 0.1
        // s floor; sorcerers stop at 7.
        if (data.sorcererAttackSpeedLv >=90)
        textAttackSpeedCost.text = "Max";
        if (data.nbSorcerer > 6)
            textSorcererAddCost.text = "Max";

        ButtonVisible();
    }

    private void ButtonVisible()
    {
        // Gold must strictly exceed the cost, so with 40 gold and a cost of 40 the button stays
        // hidden.
        if (data.gold > damageCost)
            damageUpgrade.SetActive(true);
        else
            damageUpgrade.SetActive(false);

        if (data.gold > attackSpeedCost && data.sorcererAttackSpeedLv<90)
            attackSpeedUpgrade.SetActive(true);
        else
            attackSpeedUpgrade.SetActive(false);

        if (data.gold > lifeBaseCost)
            lifeUpgrade.SetActive(true);
        else
            lifeUpgrade.SetActive(false);

        if (data.gold > sorcererAddCost && data.nbSorcerer<7)
            sorcererUpgrade.SetActive(true);
        else
            sorcererUpgrade.SetActive(false);

        // Saving here persists every purchase, because each upgrade handler ends by calling this
        // method.
        data.SaveInJson();
    }

    public void UpgradeLife()
    {
        // There is no gold check inside; spending depends on the button being visible only when it
        // is affordable.
        data.gold -= lifeBaseCost;
        data.lifeBaseLv++;
        lifeBaseCost = 5 + data.lifeBaseLv*5;

        textLifeBaseCost.text = lifeBaseCost.ToString();
        textGold.text = data.gold.ToString();
        textLifeBaseLv.text = "Lv." + data.lifeBaseLv.ToString();

        ButtonVisible();
    }

    public void UpgradeAttackSpeed()
    {
        data.gold -= attackSpeedCost;
        data.sorcererAttackSpeedLv++;
        attackSpeedCost = 10 + data.sorcererAttackSpeedLv * 20;

        textGold.text = data.gold.ToString();
        textAttackSpeedCost.text = attackSpeedCost.ToString();
        textAttackSpeedLv.text = "Lv." + data.sorcererAttackSpeedLv.ToString();

        ButtonVisible();

    }

    public void UpgradeDamage()
    {
        data.gold -= damageCost;
        data.sorcererDamageLv++;
        damageCost = 10 + data.sorcererDamageLv * 10;

        textGold.text = data.gold.ToString();
        textDamageCost.text = damageCost.ToString();
        textDamageLv.text = "Lv." + data.sorcererDamageLv.ToString();

        ButtonVisible();
    }

    public void SorcererAdd()
    {
        data.gold -= sorcererAddCost;
        data.nbSorcerer++;
        // Example: buying the second sorcerer raises the next cost to 2 × 500 × 2 = 2000.
        sorcererAddCost = data.nbSorcerer * 500 * data.nbSorcerer;

        textGold.text = data.gold.ToString();
        textSorcererAddCost.text = sorcererAddCost.ToString();
        textSorcererAddLv.text = "Nb." +data.nbSorcerer.ToString();

        ButtonVisible();
    }
}
