/*
 * Sets up the opponent character. InitRespectiveItems picks one of two animated bodies and root
 * transforms: index 1 in the NORMAL match mode at league level 6, index 0 otherwise. It then loads
 * a dress texture for the current match level, and in cage games it also fills a six-slot array
 * that ChangeDress cycles through. InitBattleData overrides the base stats with the DataManager AI
 * values.
 */
using UnityEngine;

public class EnermySimple : MCharacter
{
    public EnermySimple()
    {
        
    }

    public GameObject[] animationBody;


    public Transform[] roots;

    private int currentDressIndex = 0;

    private Texture[] dressTextures = new Texture[6];

    /// <summary>
    /// Returns true only when the match mode is NORMAL and the league level is exactly 6; any other
    /// combination gives false.
    /// </summary>
    private bool IsBossAppear()
    {
        if (DataManager.GetInstance().GetMatchMode() != DataManager.MatchMode.NORMAL || DataManager.GetInstance().GetCurrentLeagueLevel() != 6)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    protected override void InitRespectiveItems ()
    {
        if (IsBossAppear())
        {
            // Slot 1 of both animationBody and roots is used here and slot 0 otherwise, so both
            // arrays need two entries whenever this case can occur.
            john1 = animationBody[1];

            rootTransform = roots[1];
        }
        else
        {
            john1 = animationBody[0];
            rootTransform = roots[0];
        }

        // The texture name comes from the match level; for example, level 3 loads
        // "small_boss_dress/bt3".
        string path = "small_boss_dress/bt" + DataManager.GetInstance().GetMatchLevel();
        dressTexture = (Texture)Resources.Load(path);


        if (DataManager.GetInstance().IsGameTypeIsCage())
        {
            // The loaded objects are cast to Texture and stored in load order in dressTextures,
            // which has six slots.
            Object[] items = Resources.LoadAll("small_boss_dress");

            for (int i = 0; i < items.Length; i++)
            {
                dressTextures[i] = (Texture)items[i];
            }
        }
    }

    public void ChangeDress()
    {
        // The index wraps back to 0 after slot 5, so the dresses repeat every six calls. It reads
        // dressTextures, which only the cage branch of InitRespectiveItems fills.
        currentDressIndex++;
        if (currentDressIndex == 6)
        {
            currentDressIndex = 0;
        }
        dressTexture = dressTextures[currentDressIndex];
        dressMaterial.mainTexture = dressTexture;
    }

    protected override void InitBattleData ()
    {
        // The base runs first, so these AI values replace anything it sets. angerAddValue is
        // stored as the negated level-based anger value.
        base.InitBattleData();
        damageAdd = DataManager.GetInstance().GetDamageAI();
        defence = DataManager.GetInstance().GetDefenceAI();
        angerAddValue = - DataManager.GetInstance().GetAngerAddBaseOnLevel();
        maxBlood = DataManager.GetInstance().GetHpAI();
        maxAnger = DataManager.GetInstance().GetAngerMaxAI();
        DataManager.GetInstance().SetAIAttackIndex();
    }
}
