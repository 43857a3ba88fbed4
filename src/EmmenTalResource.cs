/*
 * Internal enums in three groups: one debug entry, eighteen main entries numbered 0 to 17, and one
 * menu entry. EMME_Skill is 5 in EMME_MAIN but 0 in EMME_MENU.
 */
using System.Runtime.CompilerServices;

internal enum EMME_DEB
{
	EMME_debug
}
internal enum EMME_MAIN
{
	EMME_OtherMes,
	EMME_WindowMes,
	EMME_MesPlate,
	EMME_CardMes,
	EMME_CemeteryMes,
	EMME_Skill,
	EMME_Skill_Craft,
	EMME_Skill_Exp,
	EMME_Skill_Craft_Exp,
	EMME_Skill2,
	EMME_Skill_Exp2,
	EMME_SkillShort,
	EMME_CardName,
	EMME_SubtitleName,
	EMME_SpecialName,
	EMME_SpecialNameExp,
	EMME_Commentary,
	EMME_OtherText
}
internal enum EMME_MENU
{
	EMME_Skill
}
