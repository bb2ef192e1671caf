/*
 * Shared constants for resource paths and object names, plus the integer codes for skill levels,
 * skill types, attack kinds, bonus states and equipment states used by the skill screens and
 * elsewhere.
 */
using UnityEngine;

namespace taltanor
{
    public class TAG
    {
        /// <summary>
        /// Twelve entries, the same count as dress_names.
        /// </summary>
        public static string[] dress_texture_names = new string[]{ "a", "b","c","d","e","f","j","k","l","m","n","o"};

        public static string[] dress_names = new string[]{"Firehawk","Whale","Arcane","Bloodlust","Drunk","Spider","Golden","Blackking","Forest","Azurewrath","Lightning","Soulfire"};
        public static string[] tattoo_names = new string[]{"Flame","Antler","Wings","Shield","Sun","Redemption"};
        public static string[] belt_names = new string[]{"American","Aisa","Oceania","Africa","Latin","Europe"};

        public const string taozhuang_path = "Dress/taozhuang";
        public const string tato_path = "Dress/tato";
        public const string ai_dress_path = "small_boss_dress/";
        public const string ai_dress_path_all = "small_boss_dress";

        public const string HERO = "Hero";
        public const string PLAYER = "Player";
        public const string ENERMY = "Enermy";

        public const float WALK_SPEED = 1.35f;

        public const string BigPlatform = "BigPlatform";
        public const string Block = "Block";
        public const string Wall = "Wall";
        public const string Platform = "Platform";
 
        //skill
        public const int _skill_lock = -1;
        /// <summary>
        /// Levels double as the last step index. SkillButton sums damage and lights stars for steps
        /// 0 through the level, so locked (-1) gives none.
        /// </summary>
        public const int _skill_level_1 = 0;
        public const int _skill_level_2 = 1;
        public const int _skill_level_3 = 2;

        //skill type
        public const int ATTACK_FAILED = -1;
        public const int S = 0;
        /// <summary>
        /// G1 to U run from 1 to 4, so code that indexes arrays subtracts one. SkillButton's name
        /// list starts each type at (type - 1) * 4.
        /// </summary>
        public const int G1 = 1;
        public const int G2 = 2;
        public const int G3 = 3;
        public const int U = 4;
        public const int P = 5;

        //skill attack type
        public const int attack_stand = 0;
        public const int attack_lie = 1;

        //number of skill's step
        public const int attack_step_number_max = 3; //max is 3 

        //skill been attacked type
        public const int miss_distance = 0;
        public const int miss_anger = 1;

        //skill prop
        public const int prop_1 = 0;
        public const int prop_2 = 1;
        public const int prop_3 = 2;
        public const int prop_4 = 3;

        //bonus reward status
        public const int bonus_new = 0;
        public const int bonus_current = 1;
        public const int bonus_obtained = 2;

        //equipment
        public const int equipment_dress = 0;
        public const int equipment_belt = 1;
        public const int equipment_tattoo = 2;

        /// <summary>
        /// Equipment states run from 0 to 3, locked through equipped.
        /// </summary>
        public const int equipment_status_lock = 0;
        public const int equipment_status_unlock = 1;
        public const int equipment_status_equip = 2;
        public const int equipment_status_equipped = 3;
    }
}
