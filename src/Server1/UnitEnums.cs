// Unit, version and billing enums the game's files name in Server1 and nobody declared.
namespace Server1
{
    /// <summary>
    /// Util.GetUnitJob reads the job from the value's range (heroes 1-84, enemies 87-421) and
    /// UnitManager.GetRandomEnemy draws enemies from the enemy ranges. The name is the unit's prefab
    /// and icon name; a drawn value without a name prints as its number.
    /// </summary>
    public enum eUnitID
    {
        // Heroes: Assassin 1-8, WarriorDelaer 11-19, WarriorTanker 22-24, Knight 27-32, Range 35-44,
        // Mage 47-62, DarkMage 65-68, Healer 71-77, Buffer 80-84.
        NightBlade = 1, OrcAssassin, Navenger, Fireslicer1, Xslayer, Slicer, Vanquisher, Rogueknightfemale,
        Fencer = 11, Champion, Master, Highlord, Fanatic, Celestial, Cotinga, Efraim, Elvishbladedancer,
        Spearmanx = 22, Lord, Sentry,
        Horseman = 27, GrandKnight, Hknight, Blackknight, Heavycamelrider, Goldenwarrior,
        Marksman = 35, Ranger, Elfranger, Bowrider, Masterbowman, Hunteress, Mountedbowman, Strongbowbow,
        Assassinbow, Mysticdeadshot,
        Archmagef = 47, Greatmagef, Enchantress, Redmage, Scribe, Windlasher, Enlightenedarchmage, Msorcerer,
        Tempestmage, Menchantress, Xadept, Blizzard, Elvengs, Adeptn, Zealot, Icefairy,
        Necromancer = 65, Masterofdarkness, Darkwizard, Archnecromancer,
        Whitecleric = 71, Whitemage, Shyde, Sylph, Seeress, Prophetess, Acolyte,
        Druid = 80, Shaman, Woodlandenchanter, Wisp, Humanqueen,

        // Enemies: melee (SoundManager's table) from 97, the Flameheart boss among them.
        Glider = 97, Clasher, Armageddon, Blademaster, Burner, Enforcer, Fighter, Fire, Flameheart, Flare,
        Hurricane, Inferno, Sky, Warrior, Peasant, Sergeant, Berserker, Dragonguard, Dwarvesfighter, Guard,
        Pathfinder, Runesmith, Scout, Sentinel, Stalwart, Ulfserker, Steelclad, Thunderer, Thunderguard,
        Avenger, Captain, Elflord, Hero, Duelist, General, Shocktrooper, Swordsman, Assassin, Bandit, Footpad,
        Fugitive, Highwayman, Siegetrooper, Royalwarrior, Outlaw, Rogue, Thief, Thug, Mfighter, Mwarrior,
        Ghast, Ghost, Ghoul, Nightgaunt, Soulless, Soullessdrake, Soullessdwarf, Soullessgoblin,
        Soullessmounted, Soullesssaurian, Soullessswimmer, Soullesstroll, Soullesswose, Spectre, Wraith,
        Zombie, Zombiewose, Woseancient, Wose, Nfighter, Myrmidon, Nwarrior, Waterserpent,
        Rogueknightdefend = 302,
        Knight = 313,
        // Mages (Mage's bullet table) and the two mage bosses.
        Archmage = 356, Eldermage, Greatmage, Mage, Redmagef, Initiate, Silvermage, Silvermagef,
        SeaserpentBoss, DragonBoss,
    }

    public enum eUnitJob { Assassin, WarriorDelaer, WarriorTanker, Knight, Range, Mage, DarkMage, Healer, Buffer }

    /// <summary>
    /// None (0) is unplaced; the slots A to I are 1 to 9.
    /// </summary>
    public enum eUnitPosition { None, A, B, C, D, E, F, G, H, I }

    public enum eVersionCompareResultType { Ok, Change, HaveToDownload, ShallYouDownload }

    public enum eValidateResult { Pass }
}
