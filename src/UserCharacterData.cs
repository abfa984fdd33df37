/*
 * Keeps the player's roster of characters. The constructor builds a fixed catalog of 65
 * characters, gives each one skills and stat grades chosen by its job and price grade, and sorts
 * the catalog by price grade. SetData then merges a saved JSON array onto that catalog by unitID,
 * and ToJson writes the roster back out as a JSON array. The query methods return new lists,
 * filtered by purchase state or by the slot a character holds in the All, Stage or PvP formation,
 * and sort them by GetPositionValue where asked. Every returned list holds the same
 * UserCharacterInfo objects as characterList, so a change made through one of them shows in the
 * roster.
 */
using System.Collections.Generic;
using JsonFx.Json;
using Server1;
using UnityEngine;

public class UserCharacterData
{
	/// <summary>
	/// The roster itself. After construction it holds one entry per unit ID. Every query reads it,
	/// and SetData writes saved values into its existing entries rather than replacing them. Its
	/// stored order is the price-grade order set at the end of the constructor, and the unsorted
	/// queries keep that order.
	/// </summary>
	public List<UserCharacterInfo> characterList = new List<UserCharacterInfo>();

	/// <summary>
	/// Shared base values, with fourteen slots. The constructor sets eight of them and leaves the
	/// rest at the float default of zero. The same array instance is passed to the SetDefaultStat
	/// of every character built below.
	/// </summary>
	public float[] baseStat = new float[14];

	/// <summary>
	/// Each catalog entry is filled in the same order: unitID, purchased, priceGrade and
	/// allPosition first, then SetSkill and SetDefaultStat. Both methods branch on the job that
	/// Util.GetUnitJob returns for unitID, and SetDefaultStat also branches on priceGrade. Those
	/// fields must therefore be assigned before the two calls.
	/// </summary>
	public UserCharacterData()
	{
		// baseStat is filled before any character is built so its values are already in place at
		// the first SetDefaultStat call. Slots 6, 7, 8 and 11 are written as zero, which matches
		// the array's initial value.
		baseStat[0] = 15f;
		baseStat[1] = 50f;
		baseStat[2] = 10f;
		baseStat[3] = 10f;
		baseStat[7] = 0f;
		baseStat[8] = 0f;
		baseStat[11] = 0f;
		baseStat[6] = 0f;
		// Each entry gets a fresh UserCharacterInfo, so no two list entries share an object.
		// Reusing this one variable works only because each block reassigns it with new before
		// setting fields.
		UserCharacterInfo userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.GrandKnight;
		userCharacterInfo.purchased = true;
		userCharacterInfo.priceGrade = 1;
		userCharacterInfo.allPosition = eUnitPosition.B;
		// Skills are added before stats for every entry. Both calls read only fields already
		// assigned above.
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		// Every following block repeats this pattern with a new object. Only unitID, purchased,
		// priceGrade and allPosition differ between blocks.
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Necromancer;
		userCharacterInfo.purchased = true;
		userCharacterInfo.priceGrade = 1;
		userCharacterInfo.allPosition = eUnitPosition.D;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Windlasher;
		userCharacterInfo.purchased = true;
		userCharacterInfo.priceGrade = 1;
		userCharacterInfo.allPosition = eUnitPosition.E;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Marksman;
		userCharacterInfo.purchased = true;
		userCharacterInfo.priceGrade = 1;
		userCharacterInfo.allPosition = eUnitPosition.F;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Master;
		// From here on, every character starts unpurchased with allPosition None. On a fresh
		// instance, GetAllocatedCharacterList(All) therefore returns only the four starters above,
		// placed at B, D, E and F.
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 1;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Whitemage;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 1;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Druid;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 1;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Lord;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 1;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Champion;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 1;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Bowrider;
		userCharacterInfo.purchased = false;
		// Price grades in the catalog run from 1 to 5. SetDefaultStat has override cases for
		// grades 2 through 5, and a grade-1 character keeps its job's base table.
		userCharacterInfo.priceGrade = 2;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Hknight;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 3;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Spearmanx;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 1;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Archmagef;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 1;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.NightBlade;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 4;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Enchantress;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 3;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Redmage;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 1;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.OrcAssassin;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 1;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Shaman;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 1;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Whitecleric;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 1;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		// A price grade of 5 selects the highest override case in SetDefaultStat for this
		// character's job.
		userCharacterInfo.unitID = eUnitID.Masterofdarkness;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 5;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Ranger;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 2;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Elfranger;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 2;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Horseman;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 2;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Fencer;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 1;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Masterbowman;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 2;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Heavycamelrider;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 3;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Scribe;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 3;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Seeress;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 2;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Hunteress;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 4;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Greatmagef;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 2;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Sentry;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 5;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Shyde;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 2;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Blackknight;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 4;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Goldenwarrior;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 3;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Fanatic;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 3;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Fireslicer1;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 3;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Xslayer;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 5;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Slicer;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 2;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Mountedbowman;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 3;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Strongbowbow;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 2;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Darkwizard;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 4;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Prophetess;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 4;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Enlightenedarchmage;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 2;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Msorcerer;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 4;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Tempestmage;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 1;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Menchantress;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 2;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Xadept;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 2;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Celestial;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 5;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Rogueknightfemale;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 3;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Blizzard;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 4;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Acolyte;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 3;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Cotinga;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 3;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Assassinbow;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 4;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Icefairy;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 5;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Woodlandenchanter;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 4;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Efraim;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 4;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Adeptn;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 3;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Elvengs;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 3;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Archnecromancer;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 5;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Elvishbladedancer;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 5;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Mysticdeadshot;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 5;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Zealot;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 2;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Vanquisher;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 3;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Wisp;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 3;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		userCharacterInfo = new UserCharacterInfo();
		userCharacterInfo.unitID = eUnitID.Humanqueen;
		userCharacterInfo.purchased = false;
		userCharacterInfo.priceGrade = 4;
		userCharacterInfo.allPosition = eUnitPosition.None;
		SetSkill(userCharacterInfo);
		SetDefaultStat(userCharacterInfo);
		characterList.Add(userCharacterInfo);
		// Reorders the roster by ascending price grade, which is the order the unsorted queries
		// return. List.Sort is not stable, so characters that share a grade, such as the many
		// grade-1 characters including the four starters, may not keep the order they were added
		// in. GetCharacter and SetData look characters up by unitID and do not depend on this
		// order.
		characterList.Sort((UserCharacterInfo a, UserCharacterInfo b) => a.priceGrade.CompareTo(b.priceGrade));
	}

	/// <summary>
	/// Appends five skills chosen by the character's job to skillDataList, then appends the first
	/// four to skillDataList1 and the first three to skillDataList2. The third SkillData argument
	/// is Count read before Add, so it equals the index the new skill lands at: 0 for the first
	/// skill, 4 for the fifth. Nothing is cleared first, so each call adds five more entries.
	/// </summary>
	private void SetSkill(UserCharacterInfo character)
	{
		// A job with no case here adds no skills, which leaves skillDataList empty when the
		// GetRange calls below run.
		switch (Util.GetUnitJob(character.unitID))
		{
		case eUnitJob.Assassin:
			character.skillDataList.Add(new SkillData(character, eSkillID.LastHit, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.HPSteel, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.Slaughter, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.Smoke, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.PoisonCloud, character.skillDataList.Count));
			break;
		case eUnitJob.WarriorDelaer:
			// Blow opens all three melee sets (WarriorDelaer, WarriorTanker and Knight), and
			// GroundRockHit appears in each of them. Every character still gets its own SkillData
			// objects, because each Add builds a new one.
			character.skillDataList.Add(new SkillData(character, eSkillID.Blow, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.HeroSmash, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.GroundRockHit, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.RageOfBlood, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.EarthQuake, character.skillDataList.Count));
			break;
		case eUnitJob.WarriorTanker:
			character.skillDataList.Add(new SkillData(character, eSkillID.Blow, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.ShieldHit, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.Gigantic, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.GroundRockHit, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.SpikyAura, character.skillDataList.Count));
			break;
		case eUnitJob.Knight:
			character.skillDataList.Add(new SkillData(character, eSkillID.Blow, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.HeroSmash, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.GroundRockHit, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.FireHorse, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.EarthQuake, character.skillDataList.Count));
			break;
		case eUnitJob.Range:
			character.skillDataList.Add(new SkillData(character, eSkillID.MagicArrow, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.MultiShot, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.AttackSpeedBuff, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.RapidShot, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.ArrowRain, character.skillDataList.Count));
			break;
		case eUnitJob.Mage:
			character.skillDataList.Add(new SkillData(character, eSkillID.IceExplosion, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.ElectricExplosion, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.BigFireBall, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.LightningBolt, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.Meteo, character.skillDataList.Count));
			break;
		case eUnitJob.DarkMage:
			character.skillDataList.Add(new SkillData(character, eSkillID.DarknessArrow, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.Blind, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.DeathExplosion, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.BlackHole, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.SkullMissile, character.skillDataList.Count));
			break;
		case eUnitJob.Healer:
			// Healer and Buffer get different skill sets here, but they share one stat table in
			// SetDefaultStat.
			character.skillDataList.Add(new SkillData(character, eSkillID.MinorHeal, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.HolyDefense, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.LightExplosion, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.Blessing, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.GodShield, character.skillDataList.Count));
			break;
		case eUnitJob.Buffer:
			character.skillDataList.Add(new SkillData(character, eSkillID.Sleep, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.Clean, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.WaterHorse, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.BloodLust, character.skillDataList.Count));
			character.skillDataList.Add(new SkillData(character, eSkillID.DotHeal, character.skillDataList.Count));
			break;
		}
		// GetRange(0, 4) and GetRange(0, 3) need at least four and three entries. Every case above
		// adds five, but an unmatched job leaves the list empty and GetRange throws
		// ArgumentException. For an Assassin, skillDataList1 gets LastHit, HPSteel, Slaughter and
		// Smoke, and skillDataList2 gets the same without Smoke.
		character.skillDataList1.AddRange(character.skillDataList.GetRange(0, 4));
		character.skillDataList2.AddRange(character.skillDataList.GetRange(0, 3));
	}

	/// <summary>
	/// Writes baseStatGrade slots 0, 1, 2, 3, 6, 7, 8 and 11 from a per-job base table, then
	/// overwrites some of them for price grades 2 to 5. It then passes the shared baseStat array to
	/// the character's own SetDefaultStat. A slot that a grade case does not list keeps its base
	/// value. The method always returns false, and the constructor discards the result.
	/// </summary>
	private bool SetDefaultStat(UserCharacterInfo character)
	{
		// An unmatched job writes no grades but still reaches the character's SetDefaultStat call
		// at the end.
		switch (Util.GetUnitJob(character.unitID))
		{
		case eUnitJob.Assassin:
			character.baseStatGrade[0] = 4;
			character.baseStatGrade[1] = 2;
			character.baseStatGrade[2] = 1;
			character.baseStatGrade[3] = 1;
			character.baseStatGrade[7] = 1;
			character.baseStatGrade[8] = 1;
			character.baseStatGrade[11] = 1;
			character.baseStatGrade[6] = 5;
			// Grade 1, and any grade outside 2 to 5, matches no case and keeps the base values
			// above. Example: an Assassin of price grade 3 ends with slot 0 = 5, 1 = 4, 2 = 3, 3 =
			// 3, 7 = 3, 8 = 2 and 11 = 2. Slot 6 stays 5 from the base, because no Assassin grade
			// case writes slot 6.
			switch (character.priceGrade)
			{
			case 2:
				character.baseStatGrade[0] = 4;
				character.baseStatGrade[1] = 3;
				character.baseStatGrade[2] = 2;
				character.baseStatGrade[3] = 2;
				character.baseStatGrade[7] = 2;
				character.baseStatGrade[8] = 2;
				character.baseStatGrade[11] = 2;
				break;
			case 3:
				character.baseStatGrade[0] = 5;
				character.baseStatGrade[1] = 4;
				character.baseStatGrade[2] = 3;
				character.baseStatGrade[3] = 3;
				character.baseStatGrade[7] = 3;
				character.baseStatGrade[8] = 2;
				character.baseStatGrade[11] = 2;
				break;
			case 4:
				character.baseStatGrade[0] = 5;
				character.baseStatGrade[1] = 4;
				character.baseStatGrade[2] = 4;
				character.baseStatGrade[3] = 3;
				character.baseStatGrade[7] = 3;
				character.baseStatGrade[8] = 3;
				character.baseStatGrade[11] = 2;
				break;
			case 5:
				character.baseStatGrade[0] = 5;
				character.baseStatGrade[1] = 5;
				character.baseStatGrade[2] = 4;
				character.baseStatGrade[3] = 4;
				character.baseStatGrade[7] = 4;
				character.baseStatGrade[8] = 3;
				character.baseStatGrade[11] = 2;
				break;
			}
			break;
		case eUnitJob.WarriorDelaer:
			character.baseStatGrade[0] = 3;
			character.baseStatGrade[1] = 3;
			character.baseStatGrade[2] = 3;
			character.baseStatGrade[3] = 2;
			character.baseStatGrade[7] = 1;
			character.baseStatGrade[8] = 1;
			character.baseStatGrade[11] = 1;
			character.baseStatGrade[6] = 5;
			// As with Assassin, no grade case here writes slot 6, so it stays 5 at every price
			// grade. Slots 7, 8 and 11 climb from 1 at grade 1 to 4, 3 and 3 at grade 5.
			switch (character.priceGrade)
			{
			case 2:
				character.baseStatGrade[0] = 3;
				character.baseStatGrade[1] = 3;
				character.baseStatGrade[2] = 4;
				character.baseStatGrade[3] = 3;
				character.baseStatGrade[7] = 2;
				character.baseStatGrade[8] = 2;
				character.baseStatGrade[11] = 2;
				break;
			case 3:
				character.baseStatGrade[0] = 4;
				character.baseStatGrade[1] = 3;
				character.baseStatGrade[2] = 4;
				character.baseStatGrade[3] = 4;
				character.baseStatGrade[7] = 3;
				character.baseStatGrade[8] = 2;
				character.baseStatGrade[11] = 2;
				break;
			case 4:
				character.baseStatGrade[0] = 5;
				character.baseStatGrade[1] = 4;
				character.baseStatGrade[2] = 4;
				character.baseStatGrade[3] = 4;
				character.baseStatGrade[7] = 3;
				character.baseStatGrade[8] = 2;
				character.baseStatGrade[11] = 3;
				break;
			case 5:
				character.baseStatGrade[0] = 5;
				character.baseStatGrade[1] = 5;
				character.baseStatGrade[2] = 5;
				character.baseStatGrade[3] = 4;
				character.baseStatGrade[7] = 4;
				character.baseStatGrade[8] = 3;
				character.baseStatGrade[11] = 3;
				break;
			}
			break;
		case eUnitJob.WarriorTanker:
			character.baseStatGrade[0] = 1;
			character.baseStatGrade[1] = 5;
			character.baseStatGrade[2] = 5;
			character.baseStatGrade[3] = 2;
			character.baseStatGrade[7] = 1;
			character.baseStatGrade[8] = 1;
			character.baseStatGrade[11] = 5;
			character.baseStatGrade[6] = 1;
			// The grade cases never touch slots 1, 2 and 11, so a tanker keeps 5 in each at every
			// price grade; only slots 0, 3, 6, 7 and 8 rise. Example: grade 4 gives 0 = 3, 3 = 4,
			// 7 = 2, 8 = 3 and 6 = 2.
			switch (character.priceGrade)
			{
			case 2:
				character.baseStatGrade[0] = 2;
				character.baseStatGrade[3] = 3;
				character.baseStatGrade[7] = 1;
				character.baseStatGrade[8] = 2;
				character.baseStatGrade[6] = 1;
				break;
			case 3:
				character.baseStatGrade[0] = 2;
				character.baseStatGrade[3] = 4;
				character.baseStatGrade[7] = 1;
				character.baseStatGrade[8] = 2;
				character.baseStatGrade[6] = 2;
				break;
			case 4:
				character.baseStatGrade[0] = 3;
				character.baseStatGrade[3] = 4;
				character.baseStatGrade[7] = 2;
				character.baseStatGrade[8] = 3;
				character.baseStatGrade[6] = 2;
				break;
			case 5:
				character.baseStatGrade[0] = 4;
				character.baseStatGrade[3] = 5;
				character.baseStatGrade[7] = 3;
				character.baseStatGrade[8] = 4;
				character.baseStatGrade[6] = 3;
				break;
			}
			break;
		case eUnitJob.Knight:
			character.baseStatGrade[0] = 3;
			character.baseStatGrade[1] = 3;
			character.baseStatGrade[2] = 4;
			character.baseStatGrade[3] = 1;
			character.baseStatGrade[7] = 1;
			character.baseStatGrade[8] = 1;
			character.baseStatGrade[11] = 1;
			character.baseStatGrade[6] = 5;
			// Slot 6 is not written by any Knight grade case and stays 5. Example: grade 5 gives 0
			// = 5, 1 = 4, 2 = 5, 3 = 4, 7 = 3, 8 = 4 and 11 = 5.
			switch (character.priceGrade)
			{
			case 2:
				character.baseStatGrade[0] = 3;
				character.baseStatGrade[1] = 4;
				character.baseStatGrade[2] = 4;
				character.baseStatGrade[3] = 2;
				character.baseStatGrade[7] = 1;
				character.baseStatGrade[8] = 2;
				character.baseStatGrade[11] = 2;
				break;
			case 3:
				character.baseStatGrade[0] = 4;
				character.baseStatGrade[1] = 4;
				character.baseStatGrade[2] = 4;
				character.baseStatGrade[3] = 3;
				character.baseStatGrade[7] = 2;
				character.baseStatGrade[8] = 3;
				character.baseStatGrade[11] = 4;
				break;
			case 4:
				character.baseStatGrade[0] = 5;
				character.baseStatGrade[1] = 4;
				character.baseStatGrade[2] = 4;
				character.baseStatGrade[3] = 4;
				character.baseStatGrade[7] = 3;
				character.baseStatGrade[8] = 3;
				character.baseStatGrade[11] = 4;
				break;
			case 5:
				character.baseStatGrade[0] = 5;
				character.baseStatGrade[1] = 4;
				character.baseStatGrade[2] = 5;
				character.baseStatGrade[3] = 4;
				character.baseStatGrade[7] = 3;
				character.baseStatGrade[8] = 4;
				character.baseStatGrade[11] = 5;
				break;
			}
			break;
		case eUnitJob.Range:
			character.baseStatGrade[0] = 4;
			character.baseStatGrade[1] = 2;
			character.baseStatGrade[2] = 1;
			character.baseStatGrade[3] = 1;
			character.baseStatGrade[7] = 5;
			character.baseStatGrade[8] = 1;
			character.baseStatGrade[11] = 1;
			character.baseStatGrade[6] = 1;
			// Slot 7 is never written by a grade case and stays 5, while slot 6 climbs from 1 to
			// 5. Example: a grade-3 ranged character ends with 0 = 5, 1 = 3, 2 = 3, 3 = 2, 8 = 2,
			// 11 = 2, 6 = 3 and 7 = 5.
			switch (character.priceGrade)
			{
			case 2:
				character.baseStatGrade[0] = 4;
				character.baseStatGrade[1] = 3;
				character.baseStatGrade[2] = 2;
				character.baseStatGrade[3] = 2;
				character.baseStatGrade[8] = 1;
				character.baseStatGrade[11] = 1;
				character.baseStatGrade[6] = 2;
				break;
			case 3:
				character.baseStatGrade[0] = 5;
				character.baseStatGrade[1] = 3;
				character.baseStatGrade[2] = 3;
				character.baseStatGrade[3] = 2;
				character.baseStatGrade[8] = 2;
				character.baseStatGrade[11] = 2;
				character.baseStatGrade[6] = 3;
				break;
			case 4:
				character.baseStatGrade[0] = 5;
				character.baseStatGrade[1] = 4;
				character.baseStatGrade[2] = 3;
				character.baseStatGrade[3] = 3;
				character.baseStatGrade[8] = 2;
				character.baseStatGrade[11] = 2;
				character.baseStatGrade[6] = 4;
				break;
			case 5:
				character.baseStatGrade[0] = 5;
				character.baseStatGrade[1] = 4;
				character.baseStatGrade[2] = 4;
				character.baseStatGrade[3] = 3;
				character.baseStatGrade[8] = 3;
				character.baseStatGrade[11] = 3;
				character.baseStatGrade[6] = 5;
				break;
			}
			break;
		case eUnitJob.Mage:
			character.baseStatGrade[0] = 5;
			character.baseStatGrade[1] = 1;
			character.baseStatGrade[2] = 1;
			character.baseStatGrade[3] = 4;
			character.baseStatGrade[7] = 1;
			character.baseStatGrade[8] = 5;
			character.baseStatGrade[11] = 1;
			character.baseStatGrade[6] = 1;
			// The grade cases skip slots 0 and 8, so both stay 5 at every price grade. Example:
			// grade 4 gives 1 = 3, 2 = 3, 3 = 5, 7 = 3, 11 = 2 and 6 = 3.
			switch (character.priceGrade)
			{
			case 2:
				character.baseStatGrade[1] = 2;
				character.baseStatGrade[2] = 2;
				character.baseStatGrade[3] = 4;
				character.baseStatGrade[7] = 1;
				character.baseStatGrade[11] = 1;
				character.baseStatGrade[6] = 2;
				break;
			case 3:
				character.baseStatGrade[1] = 2;
				character.baseStatGrade[2] = 3;
				character.baseStatGrade[3] = 4;
				character.baseStatGrade[7] = 2;
				character.baseStatGrade[11] = 2;
				character.baseStatGrade[6] = 3;
				break;
			case 4:
				character.baseStatGrade[1] = 3;
				character.baseStatGrade[2] = 3;
				character.baseStatGrade[3] = 5;
				character.baseStatGrade[7] = 3;
				character.baseStatGrade[11] = 2;
				character.baseStatGrade[6] = 3;
				break;
			case 5:
				character.baseStatGrade[1] = 4;
				character.baseStatGrade[2] = 4;
				character.baseStatGrade[3] = 5;
				character.baseStatGrade[7] = 3;
				character.baseStatGrade[11] = 2;
				character.baseStatGrade[6] = 5;
				break;
			}
			break;
		case eUnitJob.DarkMage:
			character.baseStatGrade[0] = 4;
			character.baseStatGrade[1] = 1;
			character.baseStatGrade[2] = 1;
			character.baseStatGrade[3] = 5;
			character.baseStatGrade[7] = 1;
			character.baseStatGrade[8] = 5;
			character.baseStatGrade[11] = 1;
			character.baseStatGrade[6] = 1;
			// Slots 3 and 8 are not written by any grade case here and stay 5. Slot 0 starts at 4
			// and becomes 5 from grade 3 upward.
			switch (character.priceGrade)
			{
			case 2:
				character.baseStatGrade[0] = 4;
				character.baseStatGrade[1] = 2;
				character.baseStatGrade[2] = 2;
				character.baseStatGrade[7] = 1;
				character.baseStatGrade[11] = 1;
				character.baseStatGrade[6] = 2;
				break;
			case 3:
				character.baseStatGrade[0] = 5;
				character.baseStatGrade[1] = 3;
				character.baseStatGrade[2] = 2;
				character.baseStatGrade[7] = 2;
				character.baseStatGrade[11] = 1;
				character.baseStatGrade[6] = 3;
				break;
			case 4:
				character.baseStatGrade[0] = 5;
				character.baseStatGrade[1] = 3;
				character.baseStatGrade[2] = 3;
				character.baseStatGrade[7] = 3;
				character.baseStatGrade[11] = 2;
				character.baseStatGrade[6] = 4;
				break;
			case 5:
				character.baseStatGrade[0] = 5;
				character.baseStatGrade[1] = 4;
				character.baseStatGrade[2] = 3;
				character.baseStatGrade[7] = 4;
				character.baseStatGrade[11] = 4;
				character.baseStatGrade[6] = 5;
				break;
			}
			break;
		// Healer and Buffer share this one table, so a change here applies to both jobs. Slot 8 is
		// 5 in the base and in every grade case. Slot 3 is 4 at grade 1 and 5 from grade 2 upward.
		case eUnitJob.Healer:
		case eUnitJob.Buffer:
			character.baseStatGrade[0] = 3;
			character.baseStatGrade[1] = 2;
			character.baseStatGrade[2] = 2;
			character.baseStatGrade[3] = 4;
			character.baseStatGrade[7] = 1;
			character.baseStatGrade[8] = 5;
			character.baseStatGrade[11] = 1;
			character.baseStatGrade[6] = 1;
			switch (character.priceGrade)
			{
			case 2:
				character.baseStatGrade[0] = 3;
				character.baseStatGrade[1] = 2;
				character.baseStatGrade[2] = 3;
				character.baseStatGrade[3] = 5;
				character.baseStatGrade[7] = 1;
				character.baseStatGrade[8] = 5;
				character.baseStatGrade[11] = 1;
				character.baseStatGrade[6] = 2;
				break;
			case 3:
				character.baseStatGrade[0] = 4;
				character.baseStatGrade[1] = 3;
				character.baseStatGrade[2] = 3;
				character.baseStatGrade[3] = 5;
				character.baseStatGrade[7] = 2;
				character.baseStatGrade[8] = 5;
				character.baseStatGrade[11] = 2;
				character.baseStatGrade[6] = 2;
				break;
			case 4:
				character.baseStatGrade[0] = 5;
				character.baseStatGrade[1] = 4;
				character.baseStatGrade[2] = 3;
				character.baseStatGrade[3] = 5;
				character.baseStatGrade[7] = 3;
				character.baseStatGrade[8] = 5;
				character.baseStatGrade[11] = 2;
				character.baseStatGrade[6] = 3;
				break;
			case 5:
				character.baseStatGrade[0] = 5;
				character.baseStatGrade[1] = 4;
				character.baseStatGrade[2] = 5;
				character.baseStatGrade[3] = 5;
				character.baseStatGrade[7] = 3;
				character.baseStatGrade[8] = 5;
				character.baseStatGrade[11] = 3;
				character.baseStatGrade[6] = 3;
				break;
			}
			break;
		}
		// Runs for every character whatever its job, after the grade slots are written. The
		// character's own SetDefaultStat therefore gets the final baseStatGrade values along with
		// the shared baseStat array.
		character.SetDefaultStat(baseStat);
		return false;
	}

	/// <summary>
	/// Linear search that returns the first entry with a matching unitID, or null when none
	/// matches, so callers must check for null. The constructor adds each ID once and SetData never
	/// adds entries, so there is at most one match unless the public list is changed elsewhere.
	/// </summary>
	public UserCharacterInfo GetCharacter(eUnitID unitID)
	{
		for (int i = 0; i < characterList.Count; i++)
		{
			UserCharacterInfo userCharacterInfo = characterList[i];
			if (userCharacterInfo.unitID == unitID)
			{
				return userCharacterInfo;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the characters already placed in the given formation first, ordered by
	/// GetPositionValue. Every character with no slot in that formation follows, in stored
	/// price-grade order. Purchase state is not checked, so unpurchased characters appear in the
	/// second part. On a fresh instance with All, the four placed starters come first, then the
	/// other 61.
	/// </summary>
	public List<UserCharacterInfo> GetSortedCharacterList(eFormationType formationType)
	{
		List<UserCharacterInfo> list = new List<UserCharacterInfo>();
		// The first block comes from GetAllocatedCharacterList with the same type, and the loop
		// below adds the complementary set. For the three handled types, each character therefore
		// appears exactly once.
		list.AddRange(GetAllocatedCharacterList(formationType));
		for (int i = 0; i < characterList.Count; i++)
		{
			UserCharacterInfo userCharacterInfo = characterList[i];
			switch (formationType)
			{
			// continue skips characters that already hold a slot, because the call above has
			// already added them.
			case eFormationType.All:
				if (userCharacterInfo.allPosition != eUnitPosition.None)
				{
					continue;
				}
				break;
			case eFormationType.Stage:
				if (userCharacterInfo.stagePosition != eUnitPosition.None)
				{
					continue;
				}
				break;
			case eFormationType.PvP:
				if (userCharacterInfo.pvpPosition != eUnitPosition.None)
				{
					continue;
				}
				break;
			}
			list.Add(userCharacterInfo);
		}
		return list;
	}

	/// <summary>
	/// Collects the characters whose position field for the chosen formation is not None, then
	/// sorts them by that formation's GetPositionValue, ascending. Each formation type reads its
	/// own field (allPosition, stagePosition or pvpPosition), so a character can be placed in one
	/// formation and free in another.
	/// </summary>
	public List<UserCharacterInfo> GetAllocatedCharacterList(eFormationType formationType = eFormationType.All)
	{
		List<UserCharacterInfo> list = new List<UserCharacterInfo>();
		for (int i = 0; i < characterList.Count; i++)
		{
			UserCharacterInfo userCharacterInfo = characterList[i];
			switch (formationType)
			{
			case eFormationType.All:
				if (userCharacterInfo.allPosition == eUnitPosition.None)
				{
					continue;
				}
				break;
			case eFormationType.Stage:
				if (userCharacterInfo.stagePosition == eUnitPosition.None)
				{
					continue;
				}
				break;
			case eFormationType.PvP:
				if (userCharacterInfo.pvpPosition == eUnitPosition.None)
				{
					continue;
				}
				break;
			}
			list.Add(userCharacterInfo);
		}
		switch (formationType)
		{
		case eFormationType.All:
		case eFormationType.Stage:
		case eFormationType.PvP:
			// The lambda captures formationType, so every comparison uses the formation the filter
			// used. Characters with equal position values may come out in either order.
			list.Sort((UserCharacterInfo a, UserCharacterInfo b) => a.GetPositionValue(formationType).CompareTo(b.GetPositionValue(formationType)));
			break;
		}
		return list;
	}

	/// <summary>
	/// Returns a new list holding every character, purchased or not. Reordering it leaves
	/// characterList untouched, but its entries are the same objects. With sort true and one of the
	/// three named types, the list is ordered by that formation's position value; otherwise it
	/// keeps price-grade order.
	/// </summary>
	public List<UserCharacterInfo> GetCharacterList(bool sort = false, eFormationType formationType = eFormationType.All)
	{
		List<UserCharacterInfo> list = new List<UserCharacterInfo>();
		list.AddRange(characterList);
		if (sort)
		{
			switch (formationType)
			{
			case eFormationType.All:
			case eFormationType.Stage:
			case eFormationType.PvP:
				list.Sort((UserCharacterInfo a, UserCharacterInfo b) => a.GetPositionValue(formationType).CompareTo(b.GetPositionValue(formationType)));
				break;
			}
		}
		return list;
	}

	/// <summary>
	/// Builds the list in two passes: purchased characters first, then unpurchased ones appended.
	/// Because purchased is either true or false, every character appears exactly once.
	/// </summary>
	public List<UserCharacterInfo> GetAllCharacterList()
	{
		List<UserCharacterInfo> list = new List<UserCharacterInfo>();
		for (int i = 0; i < characterList.Count; i++)
		{
			UserCharacterInfo userCharacterInfo = characterList[i];
			if (userCharacterInfo.purchased)
			{
				list.Add(userCharacterInfo);
			}
		}
		// Sorting here, before the unpurchased characters are appended, reorders only the
		// purchased block by All-formation position value. The unpurchased block keeps stored
		// price-grade order.
		list.Sort((UserCharacterInfo a, UserCharacterInfo b) => a.GetPositionValue(eFormationType.All).CompareTo(b.GetPositionValue(eFormationType.All)));
		for (int j = 0; j < characterList.Count; j++)
		{
			UserCharacterInfo unpurchasedCharacterInfo = characterList[j];
			if (!unpurchasedCharacterInfo.purchased)
			{
				list.Add(unpurchasedCharacterInfo);
			}
		}
		return list;
	}

	/// <summary>
	/// Returns purchased characters in stored price-grade order, or sorted by All-formation
	/// position value when sort is true.
	/// </summary>
	public List<UserCharacterInfo> GetPurchasedCharacterList(bool sort = false)
	{
		List<UserCharacterInfo> list = new List<UserCharacterInfo>();
		for (int i = 0; i < characterList.Count; i++)
		{
			UserCharacterInfo userCharacterInfo = characterList[i];
			if (userCharacterInfo.purchased)
			{
				list.Add(userCharacterInfo);
			}
		}
		if (sort)
		{
			list.Sort((UserCharacterInfo a, UserCharacterInfo b) => a.GetPositionValue(eFormationType.All).CompareTo(b.GetPositionValue(eFormationType.All)));
		}
		return list;
	}

	/// <summary>
	/// Returns purchased characters sorted by GetPositionValue for the All formation, the same
	/// ordering as GetPurchasedCharacterList(true). No price-grade comparison happens here.
	/// </summary>
	public List<UserCharacterInfo> GetPurchasedCharacterListOrderByGrade()
	{
		List<UserCharacterInfo> list = new List<UserCharacterInfo>();
		for (int i = 0; i < characterList.Count; i++)
		{
			UserCharacterInfo userCharacterInfo = characterList[i];
			if (userCharacterInfo.purchased)
			{
				list.Add(userCharacterInfo);
			}
		}
		list.Sort((UserCharacterInfo a, UserCharacterInfo b) => a.GetPositionValue(eFormationType.All).CompareTo(b.GetPositionValue(eFormationType.All)));
		return list;
	}

	/// <summary>
	/// Returns unpurchased characters in stored order, which after the constructor is ascending
	/// price grade.
	/// </summary>
	public List<UserCharacterInfo> GetUnPurchasedCharacterList()
	{
		List<UserCharacterInfo> list = new List<UserCharacterInfo>();
		for (int i = 0; i < characterList.Count; i++)
		{
			UserCharacterInfo userCharacterInfo = characterList[i];
			if (!userCharacterInfo.purchased)
			{
				list.Add(userCharacterInfo);
			}
		}
		return list;
	}

	/// <summary>
	/// Returns the purchased characters that hold no slot in any of the listed formations. An empty
	/// array excludes nothing. Example with {Stage, PvP}: a character with no Stage slot but a PvP
	/// slot passes the first check, is marked on the second, and is left out.
	/// </summary>
	public List<UserCharacterInfo> GetExcludeCharacterList(eFormationType[] excludeFormationType)
	{
		List<UserCharacterInfo> list = new List<UserCharacterInfo>();
		for (int i = 0; i < characterList.Count; i++)
		{
			UserCharacterInfo userCharacterInfo = characterList[i];
			// Unpurchased characters are dropped before any formation check.
			if (!userCharacterInfo.purchased)
			{
				continue;
			}
			// The flag is reset for each character, so one character's match does not carry over
			// to the next.
			bool excluded = false;
			// A null array skips the inner loop, so every purchased character passes.
			if (excludeFormationType != null)
			{
				for (int j = 0; j < excludeFormationType.Length; j++)
				{
					switch (excludeFormationType[j])
					{
					case eFormationType.All:
						if (userCharacterInfo.allPosition != eUnitPosition.None)
						{
							excluded = true;
						}
						break;
					case eFormationType.Stage:
						if (userCharacterInfo.stagePosition != eUnitPosition.None)
						{
							excluded = true;
						}
						break;
					case eFormationType.PvP:
						if (userCharacterInfo.pvpPosition != eUnitPosition.None)
						{
							excluded = true;
						}
						break;
					}
					// Stops at the first formation that marks the character, since one match is
					// enough to leave it out.
					if (excluded)
					{
						break;
					}
				}
			}
			if (!excluded)
			{
				list.Add(userCharacterInfo);
			}
		}
		return list;
	}

	/// <summary>
	/// Clears one formation's slot on every character, purchased or not, and leaves the other two
	/// formations' positions untouched. A type other than the three named does nothing. After
	/// ResetPosition(Stage), GetAllocatedCharacterList(Stage) returns an empty list.
	/// </summary>
	public void ResetPosition(eFormationType formationType)
	{
		switch (formationType)
		{
		case eFormationType.All:
			for (int j = 0; j < characterList.Count; j++)
			{
				characterList[j].allPosition = eUnitPosition.None;
			}
			break;
		case eFormationType.Stage:
			for (int k = 0; k < characterList.Count; k++)
			{
				characterList[k].stagePosition = eUnitPosition.None;
			}
			break;
		case eFormationType.PvP:
			for (int i = 0; i < characterList.Count; i++)
			{
				characterList[i].pvpPosition = eUnitPosition.None;
			}
			break;
		}
	}

	/// <summary>
	/// Builds a JSON array by hand. Each character is serialized with JsonWriter, and the pieces
	/// are joined with commas, with no comma after the last. An empty roster gives "[]", and two
	/// characters give "[" + first + "," + second + "]". Each character's item slots are prepared
	/// before that character is serialized.
	/// </summary>
	public string ToJson()
	{
		string result = "[";
		for (int i = 0; i < characterList.Count; i++)
		{
			UserCharacterInfo userCharacterInfo = characterList[i];
			// Casting a null slot to ItemInfo yields null, so the check below skips empty slots.
			// SetSaveData runs only on filled ones.
			for (int j = 0; j < userCharacterInfo.characterItemList.Length; j++)
			{
				ItemInfo itemInfo = (ItemInfo)userCharacterInfo.characterItemList[j];
				if (itemInfo != null)
				{
					itemInfo.SetSaveData();
					// i1 is read after SetSaveData has run, so the value stored back into the slot
					// is the one that call leaves.
					userCharacterInfo.characterItemList[j].i1 = itemInfo.i1;
				}
			}
			result += JsonWriter.Serialize(characterList[i]);
			if (i < characterList.Count - 1)
			{
				result += ",";
			}
		}
		result += "]";
		return result;
	}

	/// <summary>
	/// Merges a JSON array of saved characters onto the catalog built by the constructor, matching
	/// entries by unitID. It copies purchase state, grade, level, reinforceLevel, levelPower, the
	/// three formation positions, equipped items and skill levels. Price grade, stat grades and the
	/// set of skills keep their constructor values.
	/// </summary>
	public void SetData(string data)
	{
		// An empty string leaves the constructor defaults in place, so the four starters stay
		// purchased and placed.
		if (data == string.Empty)
		{
			return;
		}
		// Reads the whole string as an array of UserCharacterInfo. Any failure to parse happens
		// here, before any character is changed.
		UserCharacterInfo[] array = JsonReader.Deserialize<UserCharacterInfo[]>(data);
		for (int i = 0; i < array.Length; i++)
		{
			UserCharacterInfo userCharacterInfo = array[i];
			// Null elements in the saved array are skipped.
			if (userCharacterInfo == null)
			{
				continue;
			}
			UserCharacterInfo currentCharacterInfo = null;
			// Linear match by unitID. The first catalog entry with that ID receives the saved
			// values.
			for (int j = 0; j < characterList.Count; j++)
			{
				if (characterList[j].unitID == userCharacterInfo.unitID)
				{
					currentCharacterInfo = characterList[j];
					break;
				}
			}
			// No catalog entry has this unitID, so the saved character is dropped. Saved data can
			// never add characters to the roster.
			if (currentCharacterInfo == null)
			{
				continue;
			}
			// purchased is overwritten from the save, so a save can lock a starter or unlock any
			// other character.
			currentCharacterInfo.purchased = userCharacterInfo.purchased;
			currentCharacterInfo.grade = userCharacterInfo.grade;
			currentCharacterInfo.level = userCharacterInfo.level;
			currentCharacterInfo.reinforceLevel = userCharacterInfo.reinforceLevel;
			currentCharacterInfo.levelPower = userCharacterInfo.levelPower;
			currentCharacterInfo.allPosition = userCharacterInfo.allPosition;
			currentCharacterInfo.stagePosition = userCharacterInfo.stagePosition;
			currentCharacterInfo.pvpPosition = userCharacterInfo.pvpPosition;
			// The deserialized item array replaces the entry's array outright rather than being
			// copied slot by slot, so the entry now holds the array object read from JSON.
			currentCharacterInfo.characterItemList = userCharacterInfo.characterItemList;
			// Runs after the new array is assigned, so it works on the loaded items.
			currentCharacterInfo.SetEquipmentItemData();
			// Links each loaded item back to the character holding it. This loop has to follow the
			// assignment above, because it walks the newly assigned array.
			for (int k = 0; k < currentCharacterInfo.characterItemList.Length; k++)
			{
				ItemInfo itemInfo = (ItemInfo)currentCharacterInfo.characterItemList[k];
				if (itemInfo != null)
				{
					itemInfo.equippedCharacter = currentCharacterInfo;
				}
			}
			// Skill levels are matched by skillID, not by position. A saved skill missing from the
			// current set is ignored, and a current skill missing from the save keeps its level.
			// Only level is copied. If two saved entries share an ID, the later one wins, because
			// each overwrites the first current match.
			for (int l = 0; l < userCharacterInfo.skillDataList.Count; l++)
			{
				SkillDataClass skillData = userCharacterInfo.skillDataList[l];
				for (int m = 0; m < currentCharacterInfo.skillDataList.Count; m++)
				{
					SkillDataClass currentSkillData = currentCharacterInfo.skillDataList[m];
					if (currentSkillData.skillID == skillData.skillID)
					{
						currentSkillData.level = skillData.level;
						break;
					}
				}
			}
		}
	}
}
