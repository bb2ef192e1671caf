/*
 * Specializes MCharacter for the player. During Prepare it loads the equipped dress and tattoo
 * textures and builds battle stats from DataManager values. Stats start from base values, are
 * scaled by property percentages and then get flat bonuses from dress, belt and tattoo.
 */
using UnityEngine;
using taltanor;

public class Player : MCharacter
{
    protected override void InitRespectiveItems()
    {
        // The equipped dress index is one-based: index 1 reads dress_texture_names[0].
        string dressTextureName = TAG.dress_texture_names[DataManager.GetInstance().GetEquippedDressIndex() - 1];
        string dressTexturePath = "Dress/taozhuang/" + dressTextureName;
        // The tattoo path ends in the index number itself; index 2 gives Dress/tato/tato2.
        string tattooTexturePath = "Dress/tato/tato" + DataManager.GetInstance().GetEquippedTattooIndex();

        dressTexture = (Texture)Resources.Load(dressTexturePath);
        dressMaterial.mainTexture = dressTexture;

        tattooTexture = (Texture)Resources.Load(tattooTexturePath);
        tattooMaterial.mainTexture = tattooTexture;

        miss.Init();
    }

    /// <summary>
    /// Goes straight to UpdateAttackType with P, without the state routing that ButtonTrigger
    /// applies in OnAttackButtonClick.
    /// </summary>
    public void OnYazhiTouch()
    {
        UpdateAttackType(TAG.P);
    }

    protected override void InitBattleData()
    {
        // The base call sets default limits, which the loop then overwrites with the activated
        // skill level for each of the attack_type_number types.
        base.InitBattleData();

        for (int i = 0; i < attack_type_number; ++i)
        {
            attackLevelLimit[i] = DataManager.GetInstance().GetActivateSkillLevel(i);
        }

        damageAdd = DataManager.GetInstance().GetAtk();
        defence = DataManager.GetInstance().GetDef();
        angerAddValue = -DataManager.GetInstance().GetAngerAdd();
        maxBlood = DataManager.GetInstance().GetHp();
        maxAnger = DataManager.GetInstance().GetAngerMax();

        // property
        float propPercent;

        // atk
        propPercent = ((float)DataManager.GetInstance().GetPropValue(0)) / 100;
        // Percent bonuses truncate toward zero: damageAdd 20 with 15 percent adds (int)3.0 = 3,
        // while 20 with 4 percent adds (int)0.8 = 0.
        damageAdd += (int)(propPercent * damageAdd);
        
        // def
        propPercent = ((float)DataManager.GetInstance().GetPropValue(1)) / 100;
        defence += (int)(propPercent * defence);
        
        // angeradd
        propPercent = ((float)DataManager.GetInstance().GetPropValue(2)) / 100;
        // angerAddValue is negative, so adding its scaled part grows the gain; -10 with 30
        // percent becomes -10 + (-3) = -13.
        angerAddValue += (int)(propPercent * angerAddValue);

        // hp
        propPercent = ((float)DataManager.GetInstance().GetPropValue(3)) / 100;
        // The percentages are applied before the dress, belt and tattoo bonuses below, so those
        // flat amounts are never scaled.
        maxBlood += (int)(propPercent * maxBlood);

        // dress
        damageAdd += DataManager.GetInstance().GetDressAttack();
        defence += DataManager.GetInstance().GetDressDefence();
        maxBlood += DataManager.GetInstance().GetDressBlood();
        
        // belt
        damageAdd += DataManager.GetInstance().GetBeltAttack();
        defence += DataManager.GetInstance().GetBeltDefence();
        maxBlood += DataManager.GetInstance().GetBeltBlood();

        // tattoo
        damageAdd += DataManager.GetInstance().GetTattooAttack();
        defence += DataManager.GetInstance().GetTattooDefence();
        maxBlood += DataManager.GetInstance().GetTattooBlood();
    }
}
