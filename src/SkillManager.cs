/*
 * Translates numeric skill codes into the presentation assets a battle skill needs. One static
 * method turns an effect code into an effect file name, and the other turns a separate sound code
 * into a GameSoundManager._SOUND_SE value. Each is a pure lookup built from one large switch; they
 * share no state and can be called in any order or on their own. Both first reject a skill ID of
 * zero or below and then ignore the ID's value, so the result depends only on the code and, for a
 * few effect codes, on the second-effect flag. A code that matches no case yields the empty string
 * or _SOUND_SE_NONE rather than an exception.
 */
using UnityEngine;

/// <summary>
/// Declares no fields, and its constructor body is empty, so an instance carries no data. Both
/// lookups are static and are called through the type name. Neither method reads or writes anything
/// outside its own locals, so adding or changing a case in one switch cannot change what the other
/// method returns.
/// </summary>
public class SkillManager
{
    //! @brief コンストラクタ
    public SkillManager()
	{
    }

    /****************************************************************************************************/
    /* Effect起動メソッド                                                                               */
    /****************************************************************************************************/

    /*! @brief Prefab「RiaListEffectPrototipe.prefab」の参照名を決定するメソッド
     *
     * 
     *
     * @param - attackEffect 使用SkillのattackEffectパラメータ
     * @param - actionSkillId 使用SkillのID
     * @param - isSecondEffectUse 使用SkillのSecondEffect起動判定
     *      
     *  @return - 起動Effectのfile名
     */
    public static string getSkillEffectFileName(int attackEffect, int actionSkillId, bool isSecondEffectUse = false)
    {
        // Starts as the empty string, which is also the "no effect" answer. The caller gets it for
        // an invalid skill ID, for a code that reaches the default branch, and for the codes whose
        // case assigns nothing. Callers therefore need to test for an empty name before using it.
        // Each case below at most overwrites this variable once and breaks, so one call makes no
        // more than one assignment.
        string effectFileName = string.Empty;

        // スキルが無効ならデフォルト値を返す
        if( actionSkillId <= 0 )
        {
            // The ID is checked only for being positive; its value never reaches the switch.
            // getSkillEffectFileName(12, 0) returns the empty string even though effect code 12
            // has a name. getSkillEffectFileName(12, 5) and getSkillEffectFileName(12, 900) both
            // return the same name. Negative IDs behave exactly like zero.
            return effectFileName;
        }


        // スキルの条件で起動Effectを分岐する
        switch( attackEffect )
        {
        // Codes 1 to 35 are single-target names laid out in seven tiers of five, always in the
        // order Fire, Water, Thunder, Light, Dark, with the tier as the suffix. The tier is (code
        // - 1) / 5 + 1 in integer division, and the element is position (code - 1) % 5 in that
        // order. For code 12, 11 / 5 + 1 = 3 and 11 % 5 = 1, which is Water, so the name is
        // WaterSingle_New03, as case 12 holds.
        case 1:
            effectFileName = "FireSingle_New01";
            break;
        case 2:
            effectFileName = "WaterSingle_New01";
            break;
        case 3:
            effectFileName = "ThunderSingle_New01";
            break;
        case 4:
            effectFileName = "LightSingle_New01";
            break;
        case 5:
            effectFileName = "DarkSingle_New01";
            break;


        // Tier two of the single-target block: codes 6 to 10 repeat the Fire to Dark order with
        // suffix _New02. Code 6 differs from code 1 only in that suffix.
        case 6:
            effectFileName = "FireSingle_New02";
            break;
        case 7:
            effectFileName = "WaterSingle_New02";
            break;
        case 8:
            effectFileName = "ThunderSingle_New02";
            break;
        case 9:
            effectFileName = "LightSingle_New02";
            break;
        case 10:
            effectFileName = "DarkSingle_New02";
            break;


        // Tier three, codes 11 to 15. By the formula above, code 15 gives 14 / 5 + 1 = 3 and 14 %
        // 5 = 4, the fifth element, Dark, matching DarkSingle_New03.
        case 11:
            effectFileName = "FireSingle_New03";
            break;
        case 12:
            effectFileName = "WaterSingle_New03";
            break;
        case 13:
            effectFileName = "ThunderSingle_New03";
            break;
        case 14:
            effectFileName = "LightSingle_New03";
            break;
        case 15:
            effectFileName = "DarkSingle_New03";
            break;


        // Tier four, codes 16 to 20. The first code of each tier is a multiple of five plus one
        // (16 = 3 × 5 + 1), and that is always where Fire sits.
        case 16:
            effectFileName = "FireSingle_New04";
            break;
        case 17:
            effectFileName = "WaterSingle_New04";
            break;
        case 18:
            effectFileName = "ThunderSingle_New04";
            break;
        case 19:
            effectFileName = "LightSingle_New04";
            break;
        case 20:
            effectFileName = "DarkSingle_New04";
            break;


        // Tier five, codes 21 to 25. Code 23 gives 22 / 5 + 1 = 5 and 22 % 5 = 2, Thunder,
        // matching ThunderSingle_New05.
        case 21:
            effectFileName = "FireSingle_New05";
            break;
        case 22:
            effectFileName = "WaterSingle_New05";
            break;
        case 23:
            effectFileName = "ThunderSingle_New05";
            break;
        case 24:
            effectFileName = "LightSingle_New05";
            break;
        case 25:
            effectFileName = "DarkSingle_New05";
            break;


        // Tier six, codes 26 to 30. Code 29 gives 28 / 5 + 1 = 6 and 28 % 5 = 3, Light, matching
        // LightSingle_New06.
        case 26:
            effectFileName = "FireSingle_New06";
            break;
        case 27:
            effectFileName = "WaterSingle_New06";
            break;
        case 28:
            effectFileName = "ThunderSingle_New06";
            break;
        case 29:
            effectFileName = "LightSingle_New06";
            break;
        case 30:
            effectFileName = "DarkSingle_New06";
            break;


        // Tier seven, codes 31 to 35, closes the single-target block. Code 36 already begins the
        // All names, so the block has no free number for an eighth tier.
        case 31:
            effectFileName = "FireSingle_New07";
            break;
        case 32:
            effectFileName = "WaterSingle_New07";
            break;
        case 33:
            effectFileName = "ThunderSingle_New07";
            break;
        case 34:
            effectFileName = "LightSingle_New07";
            break;
        case 35:
            effectFileName = "DarkSingle_New07";
            break;


        // Codes 36 to 70 repeat the single-target layout for the All names, shifted by 35.
        // Subtract 35, then apply the same tier and element arithmetic. For code 52: 52 - 35 = 17,
        // then 16 / 5 + 1 = 4 and 16 % 5 = 1, giving Water tier four, WaterAll_New04, which case
        // 52 returns. Code n and code n + 35 therefore share element and tier throughout 1 to 35.
        case 36:
            effectFileName = "FireAll_New01";
            break;
        case 37:
            effectFileName = "WaterAll_New01";
            break;
        case 38:
            effectFileName = "ThunderAll_New01";
            break;
        case 39:
            effectFileName = "LightAll_New01";
            break;
        case 40:
            effectFileName = "DarkAll_New01";
            break;


        // Tier two of the All block, codes 41 to 45. Each is the matching single-target code plus
        // 35; for example 41 = 6 + 35, and both are Fire tier two.
        case 41:
            effectFileName = "FireAll_New02";
            break;
        case 42:
            effectFileName = "WaterAll_New02";
            break;
        case 43:
            effectFileName = "ThunderAll_New02";
            break;
        case 44:
            effectFileName = "LightAll_New02";
            break;
        case 45:
            effectFileName = "DarkAll_New02";
            break;


        // Tier three of the All block, codes 46 to 50, mirrors single-target codes 11 to 15 one
        // for one.
        case 46:
            effectFileName = "FireAll_New03";
            break;
        case 47:
            effectFileName = "WaterAll_New03";
            break;
        case 48:
            effectFileName = "ThunderAll_New03";
            break;
        case 49:
            effectFileName = "LightAll_New03";
            break;
        case 50:
            effectFileName = "DarkAll_New03";
            break;


        // Tier four, codes 51 to 55. Code 54 is 19 after the shift, and 19 is LightSingle_New04,
        // so 54 returns LightAll_New04.
        case 51:
            effectFileName = "FireAll_New04";
            break;
        case 52:
            effectFileName = "WaterAll_New04";
            break;
        case 53:
            effectFileName = "ThunderAll_New04";
            break;
        case 54:
            effectFileName = "LightAll_New04";
            break;
        case 55:
            effectFileName = "DarkAll_New04";
            break;


        // Tier five of the All block, codes 56 to 60, mirrors single-target codes 21 to 25.
        case 56:
            effectFileName = "FireAll_New05";
            break;
        case 57:
            effectFileName = "WaterAll_New05";
            break;
        case 58:
            effectFileName = "ThunderAll_New05";
            break;
        case 59:
            effectFileName = "LightAll_New05";
            break;
        case 60:
            effectFileName = "DarkAll_New05";
            break;


        // Tier six, codes 61 to 65. Code 65 minus 35 is 30, DarkSingle_New06, and 65 returns
        // DarkAll_New06.
        case 61:
            effectFileName = "FireAll_New06";
            break;
        case 62:
            effectFileName = "WaterAll_New06";
            break;
        case 63:
            effectFileName = "ThunderAll_New06";
            break;
        case 64:
            effectFileName = "LightAll_New06";
            break;
        case 65:
            effectFileName = "DarkAll_New06";
            break;


        // Tier seven, codes 66 to 70, ends the five-element cycle. From 71 on, codes no longer
        // follow the Fire to Dark rotation.
        case 66:
            effectFileName = "FireAll_New07";
            break;
        case 67:
            effectFileName = "WaterAll_New07";
            break;
        case 68:
            effectFileName = "ThunderAll_New07";
            break;
        case 69:
            effectFileName = "LightAll_New07";
            break;
        case 70:
            effectFileName = "DarkAll_New07";
            break;


        // Codes 71 to 77 are one run of seven Cure names with no element, one per tier. The suffix
        // is code - 70, so code 74 gives Cure_New04.
        case 71:
            effectFileName = "Cure_New01";
            break;
        case 72:
            effectFileName = "Cure_New02";
            break;
        case 73:
            effectFileName = "Cure_New03";
            break;
        case 74:
            effectFileName = "Cure_New04";
            break;
        case 75:
            effectFileName = "Cure_New05";
            break;
        case 76:
            effectFileName = "Cure_New06";
            break;
        case 77:
            effectFileName = "Cure_New07";
            break;


        // Code 78 is the single shared boost name. Codes 79 to 85 then run Fire, Water, Thunder,
        // Light, Dark, God, Devil, all with the _06 suffix, so in this run the number in the name
        // does not change with the code.
        case 78:
            effectFileName = "CommonBoost_01";
            break;
        case 79:
            effectFileName = "SSR_BoostFire_06";
            break;
        case 80:
            effectFileName = "SSR_BoostWater_06";
            break;
        case 81:
            effectFileName = "SSR_BoostThunder_06";
            break;
        case 82:
            effectFileName = "SSR_BoostLight_06";
            break;
        case 83:
            effectFileName = "SSR_BoostDark_06";
            break;
        case 84:
            effectFileName = "SSR_BoostGod_06";
            break;
        case 85:
            effectFileName = "SSR_BoostDevil_06";
            break;
        // Codes 86 to 90 have cases that assign nothing, so they return the empty string just as
        // an unknown code would. A caller cannot tell these codes apart from codes outside the
        // table.
        case 86:
            break;
        case 87:
            break;
        case 88:
            break;
        case 89:
            break;
        case 90:
            break;
        case 91:
            // Codes 91, 93 and 95 name two shields and a drain. Codes 92 and 94 assign nothing and
            // so yield the empty string.
            effectFileName = "CommonShield_New01";
            break;
        case 92:
            break;
        case 93:
            effectFileName = "Shield_3turn_New06";
            break;
        case 94:
            break;
        case 95:
            effectFileName = "CommonDrain_01s";
            break;


        // Codes 96 to 100 also assign nothing and return the empty string, which leaves 101 as the
        // next code with a name.
        case 96:
            break;
        case 97:
            break;
        case 98:
            break;
        case 99:
            break;
        case 100:
            break;
        case 101:
            // Code 101 is the shared drain name ending in a. Codes 102 to 106 give element drains
            // in the Fire, Water, Thunder, Light, Dark order, all with suffix _06a.
            effectFileName = "CommonDrain_01a";
            break;
        case 102:
            effectFileName = "FireDrain_06a";
            break;
        case 103:
            effectFileName = "WaterDrain_06a";
            break;
        case 104:
            effectFileName = "ThunderDrain_06a";
            break;
        case 105:
            effectFileName = "LightDrain_06a";
            break;
        case 106:
            effectFileName = "DarkDrain_06a";
            break;
        case 107:
            // Codes 107 to 109 are the three TimeShortening names; the suffix is code - 106, so
            // 108 gives TimeShortening_02.
            effectFileName = "TimeShortening_01";
            break;
        case 108:
            effectFileName = "TimeShortening_02";
            break;
        case 109:
            effectFileName = "TimeShortening_03";
            break;
        case 110:
            // Codes 110 to 144 are drain names in blocks of seven, one block per element: Fire 110
            // to 116, Water 117 to 123, Thunder 124 to 130, Light 131 to 137, Dark 138 to 144.
            // Within a block the suffix is the offset plus one. Code 120 is 120 - 117 = 3 into the
            // Water block, so it returns DrainWater_04. Of these blocks, only Dark also reads
            // isSecondEffectUse.
            effectFileName = "DrainFire_01";
            break;
        case 111:
            effectFileName = "DrainFire_02";
            break;
        case 112:
            effectFileName = "DrainFire_03";
            break;
        case 113:
            effectFileName = "DrainFire_04";
            break;
        case 114:
            effectFileName = "DrainFire_05";
            break;
        case 115:
            effectFileName = "DrainFire_06";
            break;
        case 116:
            effectFileName = "DrainFire_07";
            break;
        case 117:
            // The Water drain block starts here, seven codes after Fire's 110; code 123 is its
            // last and returns DrainWater_07.
            effectFileName = "DrainWater_01";
            break;
        case 118:
            effectFileName = "DrainWater_02";
            break;
        case 119:
            effectFileName = "DrainWater_03";
            break;
        case 120:
            effectFileName = "DrainWater_04";
            break;
        case 121:
            effectFileName = "DrainWater_05";
            break;
        case 122:
            effectFileName = "DrainWater_06";
            break;
        case 123:
            effectFileName = "DrainWater_07";
            break;
        case 124:
            // The Thunder drain block starts at 124. Code 127 is 124 + 3, so it returns
            // DrainThunder_04.
            effectFileName = "DrainThunder_01";
            break;
        case 125:
            effectFileName = "DrainThunder_02";
            break;
        case 126:
            effectFileName = "DrainThunder_03";
            break;
        case 127:
            effectFileName = "DrainThunder_04";
            break;
        case 128:
            effectFileName = "DrainThunder_05";
            break;
        case 129:
            effectFileName = "DrainThunder_06";
            break;
        case 130:
            effectFileName = "DrainThunder_07";
            break;
        case 131:
            // The Light drain block, 131 to 137, is the last element block that ignores the
            // second-effect flag.
            effectFileName = "DrainLight_01";
            break;
        case 132:
            effectFileName = "DrainLight_02";
            break;
        case 133:
            effectFileName = "DrainLight_03";
            break;
        case 134:
            effectFileName = "DrainLight_04";
            break;
        case 135:
            effectFileName = "DrainLight_05";
            break;
        case 136:
            effectFileName = "DrainLight_06";
            break;
        case 137:
            effectFileName = "DrainLight_07";
            break;
        case 138:
            // From code 138, the Dark drains choose their name by isSecondEffectUse. False, which
            // is also the value when the caller omits the argument, gives DrainDark_0n; true gives
            // DrainDarkEnemy_0n, with n = code - 137 in both. For code 140, the default call
            // returns DrainDark_03 and a call passing true returns DrainDarkEnemy_03. These seven
            // codes, their All versions 173 to 179, and code 274 are the only places where the
            // flag changes the result.
            if (!isSecondEffectUse)
            {
                effectFileName = "DrainDark_01";
            }
            else
            {
                // The true branch only swaps the base name for its Enemy form; the suffix still
                // follows code - 137, here 138 - 137 = 1.
                effectFileName = "DrainDarkEnemy_01";
            }
            break;
        case 139:
            if (!isSecondEffectUse)
            {
                effectFileName = "DrainDark_02";
            }
            else
            {
                effectFileName = "DrainDarkEnemy_02";
            }
            break;
        case 140:
            if (!isSecondEffectUse)
            {
                effectFileName = "DrainDark_03";
            }
            else
            {
                effectFileName = "DrainDarkEnemy_03";
            }
            break;
        case 141:
            if (!isSecondEffectUse)
            {
                effectFileName = "DrainDark_04";
            }
            else
            {
                effectFileName = "DrainDarkEnemy_04";
            }
            break;
        case 142:
            if (!isSecondEffectUse)
            {
                effectFileName = "DrainDark_05";
            }
            else
            {
                effectFileName = "DrainDarkEnemy_05";
            }
            break;
        case 143:
            if (!isSecondEffectUse)
            {
                effectFileName = "DrainDark_06";
            }
            else
            {
                effectFileName = "DrainDarkEnemy_06";
            }
            break;
        case 144:
            if (!isSecondEffectUse)
            {
                effectFileName = "DrainDark_07";
            }
            else
            {
                effectFileName = "DrainDarkEnemy_07";
            }
            break;
        case 145:
            // Codes 145 to 179 repeat the drain layout of 110 to 144 for the AllDrain names,
            // shifted by 35: Fire 145 to 151, Water 152 to 158, Thunder 159 to 165, Light 166 to
            // 172, Dark 173 to 179. For example, 155 - 35 = 120, which is DrainWater_04 above, and
            // 155 itself returns AllDrainWater_04.
            effectFileName = "AllDrainFire_01";
            break;
        case 146:
            effectFileName = "AllDrainFire_02";
            break;
        case 147:
            effectFileName = "AllDrainFire_03";
            break;
        case 148:
            effectFileName = "AllDrainFire_04";
            break;
        case 149:
            effectFileName = "AllDrainFire_05";
            break;
        case 150:
            effectFileName = "AllDrainFire_06";
            break;
        case 151:
            effectFileName = "AllDrainFire_07";
            break;
        case 152:
            // The AllDrain Water block starts at 152, which is the Water drain start 117 plus 35.
            effectFileName = "AllDrainWater_01";
            break;
        case 153:
            effectFileName = "AllDrainWater_02";
            break;
        case 154:
            effectFileName = "AllDrainWater_03";
            break;
        case 155:
            effectFileName = "AllDrainWater_04";
            break;
        case 156:
            effectFileName = "AllDrainWater_05";
            break;
        case 157:
            effectFileName = "AllDrainWater_06";
            break;
        case 158:
            effectFileName = "AllDrainWater_07";
            break;
        case 159:
            // The AllDrain Thunder block, 159 to 165. Code 162 is 3 past 159, so it returns
            // AllDrainThunder_04.
            effectFileName = "AllDrainThunder_01";
            break;
        case 160:
            effectFileName = "AllDrainThunder_02";
            break;
        case 161:
            effectFileName = "AllDrainThunder_03";
            break;
        case 162:
            effectFileName = "AllDrainThunder_04";
            break;
        case 163:
            effectFileName = "AllDrainThunder_05";
            break;
        case 164:
            effectFileName = "AllDrainThunder_06";
            break;
        case 165:
            effectFileName = "AllDrainThunder_07";
            break;
        case 166:
            // The AllDrain Light block, 166 to 172, still ignores the flag; the flag check resumes
            // with the Dark block at 173.
            effectFileName = "AllDrainLight_01";
            break;
        case 167:
            effectFileName = "AllDrainLight_02";
            break;
        case 168:
            effectFileName = "AllDrainLight_03";
            break;
        case 169:
            effectFileName = "AllDrainLight_04";
            break;
        case 170:
            effectFileName = "AllDrainLight_05";
            break;
        case 171:
            effectFileName = "AllDrainLight_06";
            break;
        case 172:
            effectFileName = "AllDrainLight_07";
            break;
        case 173:
            // The All Dark drains repeat the flag rule of 138 to 144. They give AllDrainDark_0n
            // when the flag is false and AllDrainDarkEnemy_0n when it is true, with n = code -
            // 172. Code 176 with true therefore yields AllDrainDarkEnemy_04.
            if (!isSecondEffectUse)
            {
                effectFileName = "AllDrainDark_01";
            }
            else
            {
                effectFileName = "AllDrainDarkEnemy_01";
            }
            break;
        case 174:
            if (!isSecondEffectUse)
            {
                effectFileName = "AllDrainDark_02";
            }
            else
            {
                effectFileName = "AllDrainDarkEnemy_02";
            }
            break;
        case 175:
            if (!isSecondEffectUse)
            {
                effectFileName = "AllDrainDark_03";
            }
            else
            {
                effectFileName = "AllDrainDarkEnemy_03";
            }
            break;
        case 176:
            if (!isSecondEffectUse)
            {
                effectFileName = "AllDrainDark_04";
            }
            else
            {
                effectFileName = "AllDrainDarkEnemy_04";
            }
            break;
        case 177:
            if (!isSecondEffectUse)
            {
                effectFileName = "AllDrainDark_05";
            }
            else
            {
                effectFileName = "AllDrainDarkEnemy_05";
            }
            break;
        case 178:
            if (!isSecondEffectUse)
            {
                effectFileName = "AllDrainDark_06";
            }
            else
            {
                effectFileName = "AllDrainDarkEnemy_06";
            }
            break;
        case 179:
            if (!isSecondEffectUse)
            {
                effectFileName = "AllDrainDark_07";
            }
            else
            {
                effectFileName = "AllDrainDarkEnemy_07";
            }
            break;
        case 180:
            // Codes 180 to 214 are element boost names in blocks of seven: Fire 180 to 186, Water
            // 187 to 193, Thunder 194 to 200, Light 201 to 207, Dark 208 to 214. The suffix is the
            // offset into the block plus one, so code 196 is 196 - 194 = 2 and returns
            // BoostThunder_03.
            effectFileName = "BoostFire_01";
            break;
        case 181:
            effectFileName = "BoostFire_02";
            break;
        case 182:
            effectFileName = "BoostFire_03";
            break;
        case 183:
            effectFileName = "BoostFire_04";
            break;
        case 184:
            effectFileName = "BoostFire_05";
            break;
        case 185:
            effectFileName = "BoostFire_06";
            break;
        case 186:
            effectFileName = "BoostFire_07";
            break;
        case 187:
            // The Water boost block starts at 187, seven after Fire's 180; 190 returns
            // BoostWater_04.
            effectFileName = "BoostWater_01";
            break;
        case 188:
            effectFileName = "BoostWater_02";
            break;
        case 189:
            effectFileName = "BoostWater_03";
            break;
        case 190:
            effectFileName = "BoostWater_04";
            break;
        case 191:
            effectFileName = "BoostWater_05";
            break;
        case 192:
            effectFileName = "BoostWater_06";
            break;
        case 193:
            effectFileName = "BoostWater_07";
            break;
        case 194:
            effectFileName = "BoostThunder_01";
            break;
        case 195:
            effectFileName = "BoostThunder_02";
            break;
        case 196:
            effectFileName = "BoostThunder_03";
            break;
        case 197:
            effectFileName = "BoostThunder_04";
            break;
        case 198:
            effectFileName = "BoostThunder_05";
            break;
        case 199:
            effectFileName = "BoostThunder_06";
            break;
        case 200:
            effectFileName = "BoostThunder_07";
            break;
        case 201:
            // The Light boost block, 201 to 207; 205 is 4 past 201 and returns BoostLight_05.
            effectFileName = "BoostLight_01";
            break;
        case 202:
            effectFileName = "BoostLight_02";
            break;
        case 203:
            effectFileName = "BoostLight_03";
            break;
        case 204:
            effectFileName = "BoostLight_04";
            break;
        case 205:
            effectFileName = "BoostLight_05";
            break;
        case 206:
            effectFileName = "BoostLight_06";
            break;
        case 207:
            effectFileName = "BoostLight_07";
            break;
        case 208:
            // The Dark boost block, 208 to 214, ends the element boosts; the next code begins the
            // race boosts.
            effectFileName = "BoostDark_01";
            break;
        case 209:
            effectFileName = "BoostDark_02";
            break;
        case 210:
            effectFileName = "BoostDark_03";
            break;
        case 211:
            effectFileName = "BoostDark_04";
            break;
        case 212:
            effectFileName = "BoostDark_05";
            break;
        case 213:
            effectFileName = "BoostDark_06";
            break;
        case 214:
            effectFileName = "BoostDark_07";
            break;
        case 215:
            // Codes 215 to 256 continue in blocks of seven for the race boosts: God 215 to 221,
            // Devil 222 to 228, Human 229 to 235, Beast 236 to 242, Dragon 243 to 249, Element 250
            // to 256. Code 245 sits 2 past 243, so it returns BoostRaceDragon_03.
            effectFileName = "BoostRaceGod_01";
            break;
        case 216:
            effectFileName = "BoostRaceGod_02";
            break;
        case 217:
            effectFileName = "BoostRaceGod_03";
            break;
        case 218:
            effectFileName = "BoostRaceGod_04";
            break;
        case 219:
            effectFileName = "BoostRaceGod_05";
            break;
        case 220:
            effectFileName = "BoostRaceGod_06";
            break;
        case 221:
            effectFileName = "BoostRaceGod_07";
            break;
        case 222:
            effectFileName = "BoostRaceDevil_01";
            break;
        case 223:
            effectFileName = "BoostRaceDevil_02";
            break;
        case 224:
            effectFileName = "BoostRaceDevil_03";
            break;
        case 225:
            effectFileName = "BoostRaceDevil_04";
            break;
        case 226:
            effectFileName = "BoostRaceDevil_05";
            break;
        case 227:
            effectFileName = "BoostRaceDevil_06";
            break;
        case 228:
            effectFileName = "BoostRaceDevil_07";
            break;
        case 229:
            effectFileName = "BoostRaceHuman_01";
            break;
        case 230:
            effectFileName = "BoostRaceHuman_02";
            break;
        case 231:
            effectFileName = "BoostRaceHuman_03";
            break;
        case 232:
            effectFileName = "BoostRaceHuman_04";
            break;
        case 233:
            effectFileName = "BoostRaceHuman_05";
            break;
        case 234:
            effectFileName = "BoostRaceHuman_06";
            break;
        case 235:
            effectFileName = "BoostRaceHuman_07";
            break;
        case 236:
            effectFileName = "BoostRaceBeast_01";
            break;
        case 237:
            effectFileName = "BoostRaceBeast_02";
            break;
        case 238:
            effectFileName = "BoostRaceBeast_03";
            break;
        case 239:
            effectFileName = "BoostRaceBeast_04";
            break;
        case 240:
            effectFileName = "BoostRaceBeast_05";
            break;
        case 241:
            effectFileName = "BoostRaceBeast_06";
            break;
        case 242:
            effectFileName = "BoostRaceBeast_07";
            break;
        case 243:
            effectFileName = "BoostRaceDragon_01";
            break;
        case 244:
            effectFileName = "BoostRaceDragon_02";
            break;
        case 245:
            effectFileName = "BoostRaceDragon_03";
            break;
        case 246:
            effectFileName = "BoostRaceDragon_04";
            break;
        case 247:
            effectFileName = "BoostRaceDragon_05";
            break;
        case 248:
            effectFileName = "BoostRaceDragon_06";
            break;
        case 249:
            effectFileName = "BoostRaceDragon_07";
            break;
        case 250:
            effectFileName = "BoostRaceElement_01";
            break;
        case 251:
            effectFileName = "BoostRaceElement_02";
            break;
        case 252:
            effectFileName = "BoostRaceElement_03";
            break;
        case 253:
            effectFileName = "BoostRaceElement_04";
            break;
        case 254:
            effectFileName = "BoostRaceElement_05";
            break;
        case 255:
            effectFileName = "BoostRaceElement_06";
            break;
        case 256:
            effectFileName = "BoostRaceElement_07";
            break;
        case 257:
            // Shield names are split across the table. Codes 257 to 261 give CommonShield_New02 to
            // _New06, with suffix code - 255. _New01 is at 91 and _New07 at 264, with two
            // unrelated names in between. Searching by name finds a shield code more dependably
            // than counting does.
            effectFileName = "CommonShield_New02";
            break;
        case 258:
            effectFileName = "CommonShield_New03";
            break;
        case 259:
            effectFileName = "CommonShield_New04";
            break;
        case 260:
            effectFileName = "CommonShield_New05";
            break;
        case 261:
            effectFileName = "CommonShield_New06";
            break;
        case 262:
            // Codes 262 and 263 are single named effects that belong to no series.
            effectFileName = "LightSingle_Gungnir07s";
            break;
        case 263:
            effectFileName = "SkillShortening_Fullmoon04";
            break;

        case 264:
            effectFileName = "CommonShield_New07";
            break;
        case 265:
            // Codes 265 to 272 are one-off names with no numeric pattern, each tied to its own
            // case. Their names line up with sound codes 185 to 191 in setUnitSkillSe; for
            // example, 267 here and 187 there both name a black dragon wave. Nothing in either
            // method links the two numbers.
            effectFileName = "DelayTurnAll_02";
            break;
        case 266:
            effectFileName = "EntireAttackBoost_03";
            break;
        case 267:
            effectFileName = "BlackDragonWave";
            break;
        case 268:
            effectFileName = "BoostOneSelf_07";
            break;
        case 269:
            effectFileName = "BoostOneSelf_08";
            break;
        case 270:
            effectFileName = "EntireAttackBoost_01";
            break;
        case 271:
            effectFileName = "WaterSingle_Delay04";
            break;
        case 272:
            effectFileName = "ThunderBulletMain";
            break;
        case 273:
            // From 273 up, the name is ActionSkillEffect_ followed by the code itself, so code 281
            // returns ActionSkillEffect_281. Code 301 or higher has no case and goes to the
            // default branch.
            effectFileName = "ActionSkillEffect_273";
            break;
        case 274:
            if (!isSecondEffectUse)
            {
                // Code 274 is the only ActionSkillEffect code that reads the flag. False returns
                // ActionSkillEffect_274, and true returns the same name with _2 appended.
                effectFileName = "ActionSkillEffect_274";
            }
            else
            {
                effectFileName = "ActionSkillEffect_274_2";
            }
            break;
        case 275:
            effectFileName = "ActionSkillEffect_275";
            break;
        case 276:
            effectFileName = "ActionSkillEffect_276";
            break;
        case 277:
            effectFileName = "ActionSkillEffect_277";
            break;
        case 278:
            effectFileName = "ActionSkillEffect_278";
            break;
        case 279:
            effectFileName = "ActionSkillEffect_279";
            break;
        case 280:
            effectFileName = "ActionSkillEffect_280";
            break;
        case 281:
            effectFileName = "ActionSkillEffect_281";
            break;
        case 282:
            effectFileName = "ActionSkillEffect_282";
            break;
        case 283:
            effectFileName = "ActionSkillEffect_283";
            break;
        case 284:
            effectFileName = "ActionSkillEffect_284";
            break;
        case 285:
            effectFileName = "ActionSkillEffect_285";
            break;
        case 286:
            effectFileName = "ActionSkillEffect_286";
            break;
        case 287:
            effectFileName = "ActionSkillEffect_287";
            break;
        case 288:
            effectFileName = "ActionSkillEffect_288";
            break;
        case 289:
            effectFileName = "ActionSkillEffect_289";
            break;
        case 290:
            effectFileName = "ActionSkillEffect_290";
            break;
        case 291:
            effectFileName = "ActionSkillEffect_291";
            break;
        case 292:
            effectFileName = "ActionSkillEffect_292";
            break;
        case 293:
            effectFileName = "ActionSkillEffect_293";
            break;
        case 294:
            effectFileName = "ActionSkillEffect_294";
            break;
        case 295:
            effectFileName = "ActionSkillEffect_295";
            break;
        case 296:
            effectFileName = "ActionSkillEffect_296";
            break;
        case 297:
            effectFileName = "ActionSkillEffect_297";
            break;
        case 298:
            effectFileName = "ActionSkillEffect_298";
            break;
        case 299:
            effectFileName = "ActionSkillEffect_299";
            break;
        case 300:
            effectFileName = "ActionSkillEffect_300";
            break;
        // Each code with no case, meaning zero, negatives and anything above 300, lands here and
        // keeps the empty string set at the start. No error is raised.
        default:
            break;
        }

        // The returned string is only a name. Nothing here checks that an effect with that name
        // exists, so a misspelled name in a case is returned unchanged.
        return effectFileName;
    }

    /*! @brief スキルで流すスキル音を決定するメソッド
     *
     * @param - actionSkillId 使用Skill
     * @param - soundEffect 使用Skillのサウンドエフェクト
     *      
     *  @return - 流すスキル音（流さない場合は_SOUND_SE_NONE）
     */
    public static GameSoundManager._SOUND_SE setUnitSkillSe( int actionSkillId, int soundEffect )
    {
        // 戻り値初期化
        GameSoundManager._SOUND_SE eMode = GameSoundManager._SOUND_SE._SOUND_SE_NONE;

        // スキルが無効なら以下の処理を行わない
        if( actionSkillId <= 0 )
        {
            // As in the effect lookup, only the sign of actionSkillId matters. An ID of zero or
            // below returns _SOUND_SE_NONE before soundEffect is read. Any positive ID lets the
            // switch decide, whatever its value.
            return eMode;
        }


        // サウンドエフェクトマスターデータと初期設定値が一致しているか判定
        switch( soundEffect )
        {
        // soundEffect uses its own numbering, not the attackEffect code, and the two agree only up
        // to 77. Codes 1 to 35 follow the same five-element, seven-tier layout as the
        // single-target effects, with names ending in S. Code 12 gives 11 / 5 + 1 = 3 and 11 % 5 =
        // 1, Water tier three, so it returns _SOUND_SE_SKILL_WATER_NEW03S.
        case 1:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_FIRE_NEW01S;
            break;
        case 2:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_WATER_NEW01S;
            break;
        case 3:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_THUNDER_NEW01S;
            break;
        case 4:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_LIGHT_NEW01S;
            break;
        case 5:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_DARK_NEW01S;
            break;
        case 6:
            // Tier two, codes 6 to 10, again runs Fire, Water, Thunder, Light, Dark with the
            // NEW02S ending.
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_FIRE_NEW02S;
            break;
        case 7:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_WATER_NEW02S;
            break;
        case 8:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_THUNDER_NEW02S;
            break;
        case 9:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_LIGHT_NEW02S;
            break;
        case 10:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_DARK_NEW02S;
            break;
        case 11:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_FIRE_NEW03S;
            break;
        case 12:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_WATER_NEW03S;
            break;
        case 13:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_THUNDER_NEW03S;
            break;
        case 14:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_LIGHT_NEW03S;
            break;
        case 15:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_DARK_NEW03S;
            break;
        case 16:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_FIRE_NEW04S;
            break;
        case 17:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_WATER_NEW04S;
            break;
        case 18:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_THUNDER_NEW04S;
            break;
        case 19:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_LIGHT_NEW04S;
            break;
        case 20:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_DARK_NEW04S;
            break;
        case 21:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_FIRE_NEW05S;
            break;
        case 22:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_WATER_NEW05S;
            break;
        case 23:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_THUNDER_NEW05S;
            break;
        case 24:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_LIGHT_NEW05S;
            break;
        case 25:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_DARK_NEW05S;
            break;
        case 26:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_FIRE_NEW06S;
            break;
        case 27:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_WATER_NEW06S;
            break;
        case 28:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_THUNDER_NEW06S;
            break;
        case 29:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_LIGHT_NEW06S;
            break;
        case 30:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_DARK_NEW06S;
            break;
        case 31:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_FIRE_NEW07S;
            break;
        case 32:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_WATER_NEW07S;
            break;
        case 33:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_THUNDER_NEW07S;
            break;
        case 34:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_LIGHT_NEW07S;
            break;
        case 35:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_DARK_NEW07S;
            break;
        case 36:
            // Codes 36 to 70 are the A-ending counterparts, again shifted by 35. Code 52 becomes
            // 17 after the shift, Water tier four, so it returns _SOUND_SE_SKILL_WATER_NEW04A; the
            // effect table holds WaterAll_New04 at the same code.
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_FIRE_NEW01A;
            break;
        case 37:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_WATER_NEW01A;
            break;
        case 38:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_THUNDER_NEW01A;
            break;
        case 39:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_LIGHT_NEW01A;
            break;
        case 40:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_DARK_NEW01A;
            break;
        case 41:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_FIRE_NEW02A;
            break;
        case 42:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_WATER_NEW02A;
            break;
        case 43:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_THUNDER_NEW02A;
            break;
        case 44:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_LIGHT_NEW02A;
            break;
        case 45:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_DARK_NEW02A;
            break;
        case 46:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_FIRE_NEW03A;
            break;
        case 47:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_WATER_NEW03A;
            break;
        case 48:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_THUNDER_NEW03A;
            break;
        case 49:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_LIGHT_NEW03A;
            break;
        case 50:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_DARK_NEW03A;
            break;
        case 51:
            // Tier four of the A run, codes 51 to 55; 53 minus 35 is 18, Thunder tier four, so 53
            // returns the THUNDER_NEW04A member.
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_FIRE_NEW04A;
            break;
        case 52:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_WATER_NEW04A;
            break;
        case 53:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_THUNDER_NEW04A;
            break;
        case 54:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_LIGHT_NEW04A;
            break;
        case 55:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_DARK_NEW04A;
            break;
        case 56:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_FIRE_NEW05A;
            break;
        case 57:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_WATER_NEW05A;
            break;
        case 58:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_THUNDER_NEW05A;
            break;
        case 59:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_LIGHT_NEW05A;
            break;
        case 60:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_DARK_NEW05A;
            break;
        case 61:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_FIRE_NEW06A;
            break;
        case 62:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_WATER_NEW06A;
            break;
        case 63:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_THUNDER_NEW06A;
            break;
        case 64:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_LIGHT_NEW06A;
            break;
        case 65:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_DARK_NEW06A;
            break;
        case 66:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_FIRE_NEW07A;
            break;
        case 67:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_WATER_NEW07A;
            break;
        case 68:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_THUNDER_NEW07A;
            break;
        case 69:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_LIGHT_NEW07A;
            break;
        case 70:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_DARK_NEW07A;
            break;
        case 71:
            // Codes 71 to 77 give the seven cure sounds, with suffix code - 70. They match the
            // Cure effect codes one for one.
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_CURE01;
            break;
        case 72:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_CURE02;
            break;
        case 73:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_CURE03;
            break;
        case 74:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_CURE04;
            break;
        case 75:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_CURE05;
            break;
        case 76:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_CURE06;
            break;
        case 77:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_CURE07;
            break;
        case 78:
            // From 78 the two numberings part. Here 78 and 79 are boost sounds, 80 a shield and 81
            // a drain, while effect codes 80 and 81 are SSR Water and Thunder boosts. An
            // attackEffect value passed as soundEffect therefore picks an unrelated sound once it
            // is above 77.
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_01A;
            break;
        case 79:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_06A;
            break;
        case 80:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_SHIELD;
            break;
        case 81:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_COMMON_DRAIN_01S;
            break;
        // Codes 82 to 86 have cases that assign nothing, so they return _SOUND_SE_NONE just as an
        // unknown code does.
        case 82:
            break;
        case 83:
            break;
        case 84:
            break;
        case 85:
            break;
        case 86:
            break;
        case 87:
            // Code 87 is the shared A drain sound. Codes 88 to 92 are element drain sounds in the
            // Fire, Water, Thunder, Light, Dark order.
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_COMMON_DRAIN_01A;
            break;
        case 88:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_FIRE_DRAIN_06A;
            break;
        case 89:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_WATER_DRAIN_06A;
            break;
        case 90:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_THUNDER_DRAIN_06A;
            break;
        case 91:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_LIGHT_DRAIN_06A;
            break;
        case 92:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_DARK_DRAIN_06A;
            break;
        case 93:
            // Codes 93 to 95 are the three shortening sounds, with suffix code - 92.
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_SHORTENING_01;
            break;
        case 94:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_SHORTENING_02;
            break;
        case 95:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_SHORTENING_03;
            break;
        case 96:
            // Codes 96 to 115 are single drain sounds in blocks of four, not seven as in the
            // effect table: Fire 96 to 99, Water 100 to 103, Thunder 104 to 107, Light 108 to 111,
            // Dark 112 to 115. Each name ends in S. Code 105 is one past 104, so it returns
            // _SOUND_SE_SKILL_THUNDER_DRAIN_02S.
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_FIRE_DRAIN_01S;
            break;
        case 97:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_FIRE_DRAIN_02S;
            break;
        case 98:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_FIRE_DRAIN_03S;
            break;
        case 99:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_FIRE_DRAIN_04S;
            break;
        case 100:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_WATER_DRAIN_01S;
            break;
        case 101:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_WATER_DRAIN_02S;
            break;
        case 102:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_WATER_DRAIN_03S;
            break;
        case 103:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_WATER_DRAIN_04S;
            break;
        case 104:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_THUNDER_DRAIN_01S;
            break;
        case 105:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_THUNDER_DRAIN_02S;
            break;
        case 106:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_THUNDER_DRAIN_03S;
            break;
        case 107:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_THUNDER_DRAIN_04S;
            break;
        case 108:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_LIGHT_DRAIN_01S;
            break;
        case 109:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_LIGHT_DRAIN_02S;
            break;
        case 110:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_LIGHT_DRAIN_03S;
            break;
        case 111:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_LIGHT_DRAIN_04S;
            break;
        case 112:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_DARK_DRAIN_01S;
            break;
        case 113:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_DARK_DRAIN_02S;
            break;
        case 114:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_DARK_DRAIN_03S;
            break;
        case 115:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_DARK_DRAIN_04S;
            break;
        case 116:
            // Codes 116 to 135 repeat that four-per-element layout with the A ending, shifted by
            // 20. Code 125 minus 20 is 105, and 125 returns _SOUND_SE_SKILL_THUNDER_DRAIN_02A.
            // This method has no second-effect flag, so no drain sound varies the way the Dark
            // drain effects do.
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_FIRE_DRAIN_01A;
            break;
        case 117:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_FIRE_DRAIN_02A;
            break;
        case 118:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_FIRE_DRAIN_03A;
            break;
        case 119:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_FIRE_DRAIN_04A;
            break;
        case 120:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_WATER_DRAIN_01A;
            break;
        case 121:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_WATER_DRAIN_02A;
            break;
        case 122:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_WATER_DRAIN_03A;
            break;
        case 123:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_WATER_DRAIN_04A;
            break;
        case 124:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_THUNDER_DRAIN_01A;
            break;
        case 125:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_THUNDER_DRAIN_02A;
            break;
        case 126:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_THUNDER_DRAIN_03A;
            break;
        case 127:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_THUNDER_DRAIN_04A;
            break;
        case 128:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_LIGHT_DRAIN_01A;
            break;
        case 129:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_LIGHT_DRAIN_02A;
            break;
        case 130:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_LIGHT_DRAIN_03A;
            break;
        case 131:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_LIGHT_DRAIN_04A;
            break;
        case 132:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_DARK_DRAIN_01A;
            break;
        case 133:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_DARK_DRAIN_02A;
            break;
        case 134:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_DARK_DRAIN_03A;
            break;
        case 135:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_DARK_DRAIN_04A;
            break;
        case 136:
            // Codes 136 to 155 are element boost sounds, four per element: Fire 136 to 139, Water
            // 140 to 143, Thunder 144 to 147, Light 148 to 151, Dark 152 to 155. Code 146 is 2
            // past 144, so it returns _SOUND_SE_SKILL_BOOST_THUNDER_03A.
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_FIRE_01A;
            break;
        case 137:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_FIRE_02A;
            break;
        case 138:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_FIRE_03A;
            break;
        case 139:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_FIRE_04A;
            break;
        case 140:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_WATER_01A;
            break;
        case 141:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_WATER_02A;
            break;
        case 142:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_WATER_03A;
            break;
        case 143:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_WATER_04A;
            break;
        case 144:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_THUNDER_01A;
            break;
        case 145:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_THUNDER_02A;
            break;
        case 146:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_THUNDER_03A;
            break;
        case 147:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_THUNDER_04A;
            break;
        case 148:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_LIGHT_01A;
            break;
        case 149:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_LIGHT_02A;
            break;
        case 150:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_LIGHT_03A;
            break;
        case 151:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_LIGHT_04A;
            break;
        case 152:
            // The Dark boost sounds, 152 to 155, end the element groups; 154 is 2 past 152 and
            // returns BOOST_DARK_03A.
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_DARK_01A;
            break;
        case 153:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_DARK_02A;
            break;
        case 154:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_DARK_03A;
            break;
        case 155:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_DARK_04A;
            break;
        case 156:
            // Codes 156 to 179 continue in fours for the race boosts: God 156 to 159, Devil 160 to
            // 163, Human 164 to 167, Beast 168 to 171, Dragon 172 to 175, Element 176 to 179. Code
            // 174 returns _SOUND_SE_SKILL_BOOST_DRAGON_03A.
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_GOD_01A;
            break;
        case 157:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_GOD_02A;
            break;
        case 158:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_GOD_03A;
            break;
        case 159:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_GOD_04A;
            break;
        case 160:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_DEVIL_01A;
            break;
        case 161:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_DEVIL_02A;
            break;
        case 162:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_DEVIL_03A;
            break;
        case 163:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_DEVIL_04A;
            break;
        case 164:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_HUMAN_01A;
            break;
        case 165:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_HUMAN_02A;
            break;
        case 166:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_HUMAN_03A;
            break;
        case 167:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_HUMAN_04A;
            break;
        case 168:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_BEAST_01A;
            break;
        case 169:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_BEAST_02A;
            break;
        case 170:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_BEAST_03A;
            break;
        case 171:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_BEAST_04A;
            break;
        case 172:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_DRAGON_01A;
            break;
        case 173:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_DRAGON_02A;
            break;
        case 174:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_DRAGON_03A;
            break;
        case 175:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_DRAGON_04A;
            break;
        case 176:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_ELEMENT_01A;
            break;
        case 177:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_ELEMENT_02A;
            break;
        case 178:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_ELEMENT_03A;
            break;
        case 179:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_ELEMENT_04A;
            break;
        case 180:
            // Codes 180 and 181 are the 02A and 03A shield sounds. The 04A shield sits at 184,
            // after two one-off sounds.
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_SHIELD_02A;
            break;
        case 181:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_SHIELD_03A;
            break;
        case 182:
            // Codes 182 to 191 are one-off sounds, each a separate case with no arithmetic behind
            // it.
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_LIGHT_GUNGNIR_07S;
            break;
        case 183:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_SHORTENING_FULLMOON_04;
            break;
        case 184:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_SHIELD_04A;
            break;
        case 185:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_DELAY_TURN_02A;
            break;
        case 186:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_ENTIRE_ATTACK_03A;
            break;
        case 187:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BLACKDRAGON_WAVE;
            break;
        case 188:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_ONE_SELF_07;
            break;
        case 189:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_BOOST_ONE_SELF_08;
            break;
        case 190:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_ENTIRE_ATTACK_BOOST_01;
            break;
        case 191:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_SKILL_WATER_SINGLE_DELAY_04;
            break;
        case 192:
            // From 192, the enum member name embeds the code itself, so code 205 returns
            // _SOUND_SE_ACTION_SKILL_205. These numbers follow soundEffect, so they differ from
            // the ActionSkillEffect numbers in the effect table, which start at 273.
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_192;
            break;
        case 193:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_193;
            break;
        case 194:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_194;
            break;
        case 195:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_195;
            break;
        case 196:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_196;
            break;
        case 197:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_197;
            break;
        case 198:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_198;
            break;
        case 199:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_199;
            break;
        case 200:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_200;
            break;
        case 201:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_201;
            break;
        case 202:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_202;
            break;
        case 203:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_203;
            break;
        case 204:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_204;
            break;
        case 205:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_205;
            break;
        case 206:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_206;
            break;
        case 207:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_207;
            break;
        case 208:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_208;
            break;
        case 209:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_209;
            break;
        case 210:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_210;
            break;
        case 211:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_211;
            break;
        case 212:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_212;
            break;
        case 213:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_213;
            break;
        case 214:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_214;
            break;
        case 215:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_215;
            break;
        case 216:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_216;
            break;
        case 217:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_217;
            break;
        case 218:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_218;
            break;
        case 219:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_219;
            break;
        case 220:
            eMode = GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_220;
            // Code 220 is the highest one handled. A higher sound code needs its own case here,
            // assigning an enum member, or it keeps _SOUND_SE_NONE.
            break;
        }

        // This switch has no default branch. Zero, negatives and any unlisted soundEffect leave
        // eMode at its initial _SOUND_SE_NONE, the same value returned for an invalid skill ID.
        return eMode;
    }
}
