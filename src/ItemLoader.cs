/*
 * Applies the saved skin and upgrade levels to the player at Awake. The skin index selects a
 * material set for every renderer in newRenderers. Each upgrade n reads its level from the
 * PlayerPrefs key "Upgrade" + n and looks the value up in upgrades[n].lvlValues. Keys never saved
 * return 0, so level 0 values apply.
 */
using UnityEngine;

public class ItemLoader : MonoBehaviour
{
    [System.Serializable]
    public struct UpgradeParametres
    {
        public string Name;
        public float[] lvlValues;
    }

    [System.Serializable]
    public struct SkinMaterials
    {
        public Material[] materials;
    }
    [SerializeField] private Player player;
    public UpgradeParametres[] upgrades;
    public MeshRenderer[] renderers;
    public SkinMaterials[] skinMaterials;
    public MeshRenderer[] newRenderers;


    private void Awake()
    {
        int curSkin = PlayerPrefs.GetInt("selectedItem");
        for (int i = 0; i < newRenderers.Length; i++)
        {
            newRenderers[i].materials = skinMaterials[curSkin].materials;
        }
        // upgrades must hold at least ten entries in this fixed order, from speed through flares.
        player.playerMovement.speed = upgrades[0].lvlValues[PlayerPrefs.GetInt("Upgrade" + 0)];
        player.playerMovement.turnSpeed = upgrades[1].lvlValues[PlayerPrefs.GetInt("Upgrade" + 1)];
        player.playerMovement.forsageSpeed = upgrades[2].lvlValues[PlayerPrefs.GetInt("Upgrade" + 2)];
        player.fuel.maxValue = upgrades[3].lvlValues[PlayerPrefs.GetInt("Upgrade" + 3)];
        // Integer stats round up with CeilToInt, so 12.2 gives 13. Entry 4 feeds both armor
        // fields, and entry 5 feeds both health fields, so each pair stays in step.
        player.health.armorMax = Mathf.CeilToInt(upgrades[4].lvlValues[PlayerPrefs.GetInt("Upgrade" + 4)]);
        player.armor.maxValue = upgrades[4].lvlValues[PlayerPrefs.GetInt("Upgrade" + 4)];
        player.health.hpMax = Mathf.CeilToInt(upgrades[5].lvlValues[PlayerPrefs.GetInt("Upgrade" + 5)]);
        player.hp.maxValue = upgrades[5].lvlValues[PlayerPrefs.GetInt("Upgrade" + 5)];
        player.weaponController.minigunDamage = Mathf.CeilToInt(upgrades[6].lvlValues[PlayerPrefs.GetInt("Upgrade" + 6)]);
        player.weaponController.rocketDamage = Mathf.CeilToInt(upgrades[7].lvlValues[PlayerPrefs.GetInt("Upgrade" + 7)]);
        player.weaponController.rocketsCount = Mathf.CeilToInt(upgrades[8].lvlValues[PlayerPrefs.GetInt("Upgrade" + 8)]);
        player.antiRocketSystem.flaresCount = Mathf.CeilToInt(upgrades[9].lvlValues[PlayerPrefs.GetInt("Upgrade" + 9)]);
    }
}
