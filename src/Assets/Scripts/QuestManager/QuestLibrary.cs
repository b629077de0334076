/*
 * Builds the game's quest definitions on demand. A single shared QuestLibrary loads the map icon
 * sprites once, and getQuest maps a quest number to a builder method that assembles a new Quest
 * from story text, a god, a list of starting entry ids and a list of MapEncounter entries. Most
 * entries pair a prefab id from the top of the class with a flat map position, one of the cached
 * sprites, a region, the entry's own id and the ids of the entries that follow it. That makes most
 * quests a small graph walked from the starting ids. The sprite fields are instance state filled
 * by the constructor, so the builders only work through Instance once the atlas has loaded.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

/// <summary>
/// The constructor is private, so callers reach this class only through Instance. Each builder
/// allocates a new Quest with new lists, so a caller that changes what it receives does not affect
/// quests built afterwards.
/// </summary>
public class QuestLibrary  {

    // Encounter prefab ids
    // Don't use prefabs with starting area ids
    public static int GROVE = 10, EARTHFOLK = 20, WOLF = 30, FISH = 40, NAKKI = 50;
    public static int ROBBER = 80, RABBITHUNT = 90, CLOUDBERRIES = 160, HIISI = 170;
    public static int DEERHUNT = 180, DARKWOLF = 190, MUSHROOMPICK = 230, EARTHWARRIOR = 250, INJUREDHIISI = 240;
    /// <summary>
    /// BEARBOSS and BEARBOSSNOBUFF share one map spot in bearQuest, as MOUNTAINKING and
    /// MOUNTAINKINGRETURN do in mountainKingQuest, so each pair puts two prefabs on identical
    /// coordinates within one quest.
    /// </summary>
    public static int BEARBOSS = 260, BEARBOSSNOBUFF = 270, BEAR = 280, ELKCHILL = 290, ELKSWAMP = 300, ELKFIGHT = 310, HIISIDANGER = 320, MOUNTAINKING = 340, WATERMAIDENGOLD = 350, MOUNTAINKINGRETURN = 360, NETHERFOLKTWO = 380, NETHERFOLKSTACK = 390, LUMIWORRIED = 400,
        TONTTUINGRAYLAND = 410, LUMIANDTONTTUMEET = 420, NETHERLEFT = 430, NETHERMIDDLE = 440, NETHERRIGHT = 450, NETHERSTACKLEFT = 460, NETHERSTACKMIDDLE = 470, NETHERSTACKRIGHT = 480;
    /// <summary>
    /// DEADLANDCAMP is drawn with campSprite, as GROVE is, and every entry using it is in
    /// Regions.Deadlands.
    /// </summary>
    public static int DEADLANDCAMP = 500, SUREDEERHUNT = 510, SHAMANOAK = 520, OAKSTACKNETHERFOLK = 530, MALIGANTMIST = 550, DEADSHROOMS = 560,
        GREATOAK = 570, FIERYHIISI = 580, LOUHISHAMAN = 600, SKILLRESETENCOUNTER = 610, LOUHIZOMBIEFIGHT = 620, LOUHIFIGHT = 630, LOUHIISDEAD = 640, SUREFISH = 660, SURERABBIT = 670, NETHERSORCERERS = 700;

    // Parameters
    internal static int MAXIMUMQUESTS = 9;

    // Sprites
    private Sprite encounterSprite, campSprite, wolfSprite, nakkiSprite, shamanSprite, gnomeSprite, hiisiSprite, rabbitSprite, fishingSprite, stoneSprite, robberSprite, deerSprite,
        ikutursoSprite, cloudberriesSprite, darkWolfSprite, helpfulTonttuSprite, vellamoSprite, injuredHiisiSprite, normalBearSprite, bossBearSprite,
        mushroomPickSprite, earthfolkWarriorSprite, elkSprite, hiisiInDanger, mountainKing, netherfolkSprite, fieryHiisiSprite, deadShroomSprite, zombieHandSprite,
        mistSprite, oakSprite, springSprite, louhiSprite, netherfolkSorcerer, worriedTonttuSprite, lumiSprite, watermaidenSprite;

    /// <summary>
    /// Because this is a static field initializer, the private constructor and all of its Resources
    /// loading run during QuestLibrary's static initialization. That happens no later than the
    /// first read of any static field, which includes prefab ids such as WOLF. If the constructor
    /// throws, the type is left unusable and every later access to it throws
    /// TypeInitializationException.
    /// </summary>
    private static readonly QuestLibrary instance = new QuestLibrary();

    /// <summary>
    /// Returns the one shared object. Construction has already finished by the time this getter
    /// runs, and no second instance is ever made.
    /// </summary>
    public static QuestLibrary Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Fills the sprite fields by slice name from the icon atlas. Every builder passes these fields
    /// into MapEncounter, so a builder's output depends on this lookup having succeeded.
    /// </summary>
    private QuestLibrary()
    {
        // Load encounter sprites
        Sprite[] spriteList = Resources.LoadAll<Sprite>("Sprites/Map/icon_atlas");
        var spriteList2 = Resources.LoadAll<Sprite>("Sprites/Map/Watermaiden_icon");

        // Single throws InvalidOperationException when no slice, or more than one slice, has the
        // given name. Renaming, removing or duplicating a slice in the atlas therefore makes
        // construction fail (see the instance field) rather than leaving a sprite null.
        campSprite = spriteList.Single(s => s.name == "icon_atlas_2");
        encounterSprite = spriteList.Single(s => s.name == "icon_atlas_6");
        wolfSprite = spriteList.Single(s => s.name == "icon_atlas_5");
        nakkiSprite = spriteList.Single(s => s.name == "icon_atlas_3");
        shamanSprite = spriteList.Single(s => s.name == "icon_atlas_7");
        gnomeSprite = spriteList.Single(s => s.name == "icon_atlas_8");
        hiisiSprite = spriteList.Single(s => s.name == "icon_atlas_9");
        rabbitSprite = spriteList.Single(s => s.name == "icon_atlas_10");
        fishingSprite = spriteList.Single(s => s.name == "icon_atlas_11");
        stoneSprite = spriteList.Single(s => s.name == "icon_atlas_12");
        robberSprite = spriteList.Single(s => s.name == "icon_atlas_14");
        deerSprite = spriteList.Single(s => s.name == "icon_atlas_15");
        ikutursoSprite = spriteList.Single(s => s.name == "icon_atlas_16");
        cloudberriesSprite = spriteList.Single(s => s.name == "icon_atlas_17");
        darkWolfSprite = spriteList.Single(s => s.name == "icon_atlas_18");
        helpfulTonttuSprite = spriteList.Single(s => s.name == "icon_atlas_19");
        vellamoSprite = spriteList.Single(s => s.name == "icon_atlas_20");
        injuredHiisiSprite = spriteList.Single(s => s.name == "icon_atlas_21");
        normalBearSprite = spriteList.Single(s => s.name == "icon_atlas_22");
        bossBearSprite = spriteList.Single(s => s.name == "icon_atlas_23");
        mushroomPickSprite = spriteList.Single(s => s.name == "icon_atlas_24");
        earthfolkWarriorSprite = spriteList.Single(s => s.name == "icon_atlas_25");
        elkSprite = spriteList.Single(s => s.name == "icon_atlas_26");
        mountainKing = spriteList.Single(s => s.name == "icon_atlas_27");
        hiisiInDanger = spriteList.Single(s => s.name == "icon_atlas_28");
        watermaidenSprite = spriteList.Single(s => s.name == "icon_atlas_29");
        worriedTonttuSprite = spriteList.Single(s => s.name == "icon_atlas_31");
        lumiSprite = spriteList.Single(s => s.name == "icon_atlas_32");
        netherfolkSprite = spriteList.Single(s => s.name == "icon_atlas_33");
        fieryHiisiSprite = spriteList.Single(s => s.name == "icon_atlas_34");
        deadShroomSprite = spriteList.Single(s => s.name == "icon_atlas_35");
        zombieHandSprite = spriteList.Single(s => s.name == "icon_atlas_36");
        mistSprite = spriteList.Single(s => s.name == "icon_atlas_37");
        oakSprite = spriteList.Single(s => s.name == "icon_atlas_38");
        springSprite = spriteList.Single(s => s.name == "icon_atlas_39");
        louhiSprite = spriteList.Single(s => s.name == "icon_atlas_40");
        netherfolkSorcerer = spriteList.Single(s => s.name == "icon_atlas_41");
    }

    /// <summary>
    /// Dispatches by quest number to one builder, so the Quest is built at the moment of the call.
    /// Numbers 0 to 10 are mapped, and any other number, including a negative one, falls to the
    /// default case.
    /// </summary>
    public Quest getQuest(int id)
    {
        // There is no caching: two calls with the same number return two distinct Quest objects
        // with distinct lists.
        switch (id)
        {
            case 0:  // Original intro pseudoquest
                return sacredStones();
            case 1:
                return waterMaidens();
            case 2:
                return amuletThiefQuest();
            case 3:
                return ikuTursoQuest();
            case 4:
                return bearQuest();
            case 5:
                return elkOfTheHiisiQuest();
            case 6:
                return mountainKingQuest();
            case 7:
                return netherFolkQuest();
            case 8:
                return greatOakQuest();
            case 9:
                return louhiQuest();
            case 10:
                return endQuest();
            default:
                // An unmapped number gets a Quest from its parameterless constructor with nothing
                // set here, so its texts and lists are whatever Quest defaults them to. This
                // method never returns null, so callers cannot detect an unmapped number with a
                // null check.
                return new Quest();
        }
    }

    /// <summary>
    /// Builds Ahti's first quest, where every route ends at the NAKKI entry, id 12, the one entry
    /// here in Regions.Lakeside. Worked trace: start 1 goes to 3 or 4; 3 goes to 6, then 8, 11 and
    /// 12, while 4 can also branch to 9, then 10, 11 and 12.
    /// </summary>
    public Quest waterMaidens()
    {
        // The object initializer allocates both lists, so the Add calls below never hit null. The
        // texts use '|' between passages and paired <b> rich-text tags; keep both intact when
        // editing.
        Quest q = new Quest
        {
            id = 1,
            name = "Save the water maidens",
            description = "Find out what's happening to the water maidens.",
            story = "“Greetings, ground dweller! Mortals call me \n <b>Ahti, the God of Waters</b>.\n My servants have gathered a piece of Sampo from the depths, and I won't part from their offerings hastily.” | “However, I sense a spark of heroism within you. Prove your worth by guarding my realm and earn the fragment of the golden mill that you desire!” | “The water maidens have gone missing at <b>Black Lake</b>.\n Travel there and help my daughters.”",

            endStory = "“Näkki, the Scourge of the Lake has been slain. \n You have my gratitude, mortal!” | You head back to the safety of the Sacred Stones for the night.",
            god = God.Ahti,
            encounterList = new List<MapEncounter>(),
            startingEncounters = new List<int>()
        };

        q.startingEncounters.Add(1);
        // Routes from the two starts can meet at 4, which both start entries list as a follow-up.
        q.startingEncounters.Add(2);

        // Argument order as used throughout: prefab id, then a position on the x/z plane (y is 0
        // in every entry of this class), then the icon sprite and the region (0 where no Regions
        // value is given). The last two are this entry's id within the quest and the ids of the
        // entries that follow it.
        q.encounterList.Add(new MapEncounter(QuestLibrary.WOLF, new Vector3(0.71f, 0, 1.26f), wolfSprite, 0, 1, new List<int> { 3, 4 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.ROBBER, new Vector3(1.96f, 0, 0.26f), robberSprite, 0, 2, new List<int> { 4, 5 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.RABBITHUNT, new Vector3(1.32f, 0, 3.12f), rabbitSprite, 0, 3, new List<int> { 6 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.GROVE, new Vector3(2.93f, 0, 2.14f), campSprite, 0, 4, new List<int>() { 6, 9 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.FISH, new Vector3(3.85f, 0, 0.00f), fishingSprite, 0, 5, new List<int> { 9 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.ROBBER, new Vector3(3.15f, 0, 3.99f), robberSprite, 0, 6, new List<int> { 8 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.GROVE, new Vector3(2.93f, 0, 2.14f), campSprite, 0, 7, new List<int> { 9 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.FISH, new Vector3(4.32f, 0, 5.5f), fishingSprite, 0, 8, new List<int> { 11 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.WOLF, new Vector3(4.96f, 0, 1.9f), wolfSprite, 0, 9, new List<int> { 10 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.GROVE, new Vector3(6.24f, 0, 2.75f), campSprite, 0, 10, new List<int> { 11 }));

        // Every route in this quest passes through 11 before reaching the final entry.
        q.encounterList.Add(new MapEncounter(QuestLibrary.EARTHFOLK, new Vector3(5.68f, 0, 4.20f), encounterSprite, 0, 11, new List<int> { 12 }));

        // The follow-up list holds 999, an id that no entry in this quest carries. The last
        // entries of ikuTursoQuest, bearQuest, mountainKingQuest, netherFolkQuest, greatOakQuest
        // and louhiQuest list 999 the same way.
        q.encounterList.Add(new MapEncounter(QuestLibrary.NAKKI, new Vector3(6.85f, 0, 4.95f), nakkiSprite, Regions.Lakeside, 12, new List<int> { 999 }));

        return q;
    }

    /// <summary>
    /// Builds the quest returned for number 0: a straight chain of three entries, 1 to 2 to 3.
    /// Entry 3 lists 4 as its follow-up, an id that no entry in this quest carries.
    /// </summary>
    public Quest sacredStones()
    {
        Quest q = new Quest
        {
            id = 0,
            name = "Sacred Stones",
            description = "Find <b>the Sacred Stones</b> with the help of the shaman",
            story = "After a long and perilous journey, you are finally getting closer to your goal. If the tales are true, the legendary treasure, <b>Sampo</b>, should be nearby.",
            endStory = "The Sacred Stones seem like a safe place to spent the night.",
            god = God.NoGod,
            encounterList = new List<MapEncounter>(),
            startingEncounters = new List<int>()
        };

        q.startingEncounters.Add(1);

        // Raw prefab id 70, like 140 and 60 below, has no named constant in this class, so
        // searching by constant name will not find these uses.
        q.encounterList.Add(new MapEncounter(70, new Vector3(4.00f, 0, 0.35f), shamanSprite, Regions.Lakeside, 1, new List<int> { 2 }));

        q.encounterList.Add(new MapEncounter(140, new Vector3(2.00f, 0, 0f), fishingSprite, Regions.Lakeside, 2, new List<int> { 3 }));

        q.encounterList.Add(new MapEncounter(60, new Vector3(0f, 0, 0), stoneSprite, 0, 3, new List<int> { 4 }));

        return q;
    }

    /// <summary>
    /// Builds Ahti's second quest. Entry 8 (raw prefab 120, gnomeSprite) splits into 9 and 10.
    /// Those branches rejoin at 13, via 11 and 12 on one side and via 14 and 15 on the other. The
    /// route then ends with 16 (raw prefab 110), whose follow-up, 17, names no entry in this quest.
    /// </summary>
    public Quest amuletThiefQuest()
    {
        Quest q = new Quest
        {
            id = 2,
            name = "The amulet thief",
            description = "Head east and retrieve the amulet.",
            story = "The dawn brings another vision.|“The Earthfolk offered a fine <b>amber amulet</b> on my shrine, but some wretched thief stole it!\n <b>Head east </b>and <b>retrieve the amulet.</b>”",
            endStory = "“The amulet will soon return to its rightful home. Well done.” | You head back to the safety of the Sacred Stones for the night.",
            god = God.Ahti,
            encounterList = new List<MapEncounter>(),
            startingEncounters = new List<int>()
        };

        // The only start is 2, since the ids in this quest begin there and no entry has id 1.
        q.startingEncounters.Add(2);

        q.encounterList.Add(new MapEncounter(QuestLibrary.FISH, new Vector3(1.858f, 0, -0.094f), fishingSprite, Regions.Lakeside, 2, new List<int> { 3, 4 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.WOLF, new Vector3(3.44f, 0, 0.42f), wolfSprite, Regions.Lakeside, 3, new List<int> { 5 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.ROBBER, new Vector3(3.48f, 0, -0.76f), robberSprite, Regions.Lakeside, 4, new List<int> { 5 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.DARKWOLF, new Vector3(5.23f, 0, -.25f), darkWolfSprite, 0, 5, new List<int> { 6 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.GROVE, new Vector3(6.93f, 0, -.1f), campSprite, 0, 6, new List<int> { 7 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.RABBITHUNT, new Vector3(8.6f, 0, -.62f), rabbitSprite, 0, 7, new List<int> { 8 }));

        q.encounterList.Add(new MapEncounter(120, new Vector3(10.43f, 0, -.19f), gnomeSprite, 0, 8, new List<int> { 9, 10 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.WOLF, new Vector3(9.46f, 0, 1.48f), wolfSprite, 0, 9, new List<int> { 11 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.ROBBER, new Vector3(11.4f, 0, 1.61f), robberSprite, 0, 10, new List<int> { 14 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.FISH, new Vector3(9.22f, 0, 3.2f), fishingSprite, Regions.Lakeside, 11, new List<int> { 12 }));

        q.encounterList.Add(new MapEncounter(100, new Vector3(9.24f, 0, 4.72f), encounterSprite, 0, 12, new List<int> { 13 }));

        // Entries 14 and 15 are appended before 13, so list order does not follow the ids. The
        // follow-up lists name ids, not positions, and 13 is still reached from both 12 and 15.
        q.encounterList.Add(new MapEncounter(QuestLibrary.FISH, new Vector3(11.77f, 0, 3.64f), fishingSprite, Regions.Lakeside, 14, new List<int> { 15 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.MUSHROOMPICK, new Vector3(11.38f, 0, 5.17f), mushroomPickSprite, Regions.Bog, 15, new List<int> { 13 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.GROVE, new Vector3(10.07f, 0, 6.02f), campSprite, Regions.Bog, 13, new List<int> { 16 }));

        q.encounterList.Add(new MapEncounter(110, new Vector3(8.98f, 0, 6.95f), hiisiSprite, 0, 16, new List<int> { 17 }));

        return q;
    }

    /// <summary>
    /// Builds Ahti's last quest, which ends at raw prefab 200 with ikutursoSprite in
    /// Regions.DeepWaters. Start 1 forks to 2 or 3, both meet at 4, and the line runs through 5, 6
    /// (raw 150, vellamoSprite), 7 and 8. At 8 it forks again, to 9 and 10 (raw 210) or to 12 and
    /// 13. Both branches rejoin at 11 before the final id, 14.
    /// </summary>
    public Quest ikuTursoQuest()
    {
        Quest q = new Quest
        {
            id = 3,
            name = "The Iku Turso",
            description = "Get rid of Iku Turso.",
            story = "The dawn brings another vision.|“I have one final challenge for you. \n " +
            "The terrible <b>Iku-Turso</b> threatens my watery realm. \n " +
            "Vanquish it with the guidance of my dear <b>Vellamo</b> \n " +
            "and the treasure fragment shall be yours.”",
            endStory = "“Finally my denizens of the deep can live in peace and prosperity! The first fragment of Sampo is yours!” | “Continue your quest and journey to the hallowed hunting grounds of Nyyrikki.” | A vivid vision of an unseen region visited enters your mind and guides your path to the east.",
            god = God.Ahti,
            encounterList = new List<MapEncounter>(),
            startingEncounters = new List<int>()
        };

        q.startingEncounters.Add(1);

        q.encounterList.Add(new MapEncounter(QuestLibrary.ROBBER, new Vector3(1.58f, 0, 0.42f), robberSprite, 0, 1, new List<int> { 2, 3 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.RABBITHUNT, new Vector3(2.91f, 0, 2.04f), rabbitSprite, 0, 2, new List<int> { 4 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.FISH, new Vector3(3.26f, 0, 0.11f), fishingSprite, 0, 3, new List<int> { 4 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.WOLF, new Vector3(4.73f, 0, 1.59f), wolfSprite, 0, 4, new List<int> { 5 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.GROVE, new Vector3(6.17f, 0, 2.69f), campSprite, 0, 5, new List<int> { 6 }));

        q.encounterList.Add(new MapEncounter(150, new Vector3(6.89f, 0, 4.21f), vellamoSprite, Regions.Lakeside, 6, new List<int> { 7 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.CLOUDBERRIES, new Vector3(5.53f, 0, 5.13f), cloudberriesSprite, Regions.Bog, 7, new List<int> { 8 }));

        // The second fork of this quest: 9 reaches 11 through 10, and 12 reaches 11 through 13.
        q.encounterList.Add(new MapEncounter(QuestLibrary.HIISI, new Vector3(3.95f, 0, 5.69f), hiisiSprite, Regions.Lakeside, 8, new List<int> { 9, 12 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.FISH, new Vector3(3.07f, 0, 7.07f), fishingSprite, Regions.Lakeside, 9, new List<int> { 10 }));

        q.encounterList.Add(new MapEncounter(210, new Vector3(1.46f, 0, 6.8f), helpfulTonttuSprite, 0, 10, new List<int> { 11 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.DEERHUNT, new Vector3(2.52f, 0, 5.16f), deerSprite, 0, 12, new List<int> { 13 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.GROVE, new Vector3(0.87f, 0, 5.57f), campSprite, 0, 13, new List<int> { 11 }));

        // Entry 11 is declared after 12 and 13 even though both branches lead into it.
        q.encounterList.Add(new MapEncounter(QuestLibrary.DARKWOLF, new Vector3(-0.18f, 0, 6.6f), darkWolfSprite, 0, 11, new List<int> { 14 }));

        q.encounterList.Add(new MapEncounter(200, new Vector3(-1.66f, 0, 6.67f), ikutursoSprite, Regions.DeepWaters, 14, new List<int> { 999 }));

        return q;
    }

    /// <summary>
    /// Builds Nyyrikki's first quest as two routes that share no id and end on the same map spot
    /// with different boss prefabs. Start 1 runs through 3 or 4 to 5, then 6 (raw prefab 220,
    /// shamanSprite), 7 and 8. It continues through 9 and 11 or 10 and 12, meets at 13 and ends at
    /// 14, BEARBOSS. Start 2 runs to 15, then 16 and 17 or 19 and 20, meets at 18, and goes on
    /// through 21 and 22 to 23, BEARBOSSNOBUFF.
    /// </summary>
    public Quest bearQuest()
    {
        Quest q = new Quest
        {
            id = 4,
            name = "Bear",
            description = "Bear",
            story = "The dawn brings another vision.|“I am called Nyyrikki, the Goddess of the Hunt. \n You must prove yourself as a true hunter before earning the piece of Sampo as a trophy.”|A mighty bear roams these lands. \n Hunt it down to prove your courage. |Follow the Shaman south and she will teach you the ritual of bear hunt. \n Only a fool would rush straight east to the bear's den.",
            endStory = "“You are beginning to show prowess. Intriguing.”  | You head back to the safety of the Sacred Stones for the night.",
            god = God.Nyyrikki,
            encounterList = new List<MapEncounter>(),
            startingEncounters = new List<int>()
        };

        // Because the two routes never share an id, the start taken decides which boss prefab ends
        // the quest.
        q.startingEncounters.Add(1);
        q.startingEncounters.Add(2);

        // Start 1 forks here to the camp, 3, and the Lakeside fishing entry, 4, which both lead to
        // 5.
        q.encounterList.Add(new MapEncounter(QuestLibrary.DARKWOLF, new Vector3(-2.44f, 0, 4.62f), darkWolfSprite, 0, 1, new List<int> { 3, 4 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.RABBITHUNT, new Vector3(-1.15f, 0, 6.42f), rabbitSprite, 0, 2, new List<int> { 15 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.GROVE, new Vector3(-3.43f, 0, 3.11f), campSprite, 0, 3, new List<int> { 5 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.FISH, new Vector3(-1.26f, 0, 3.13f), fishingSprite, Regions.Lakeside, 4, new List<int> { 5 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.MUSHROOMPICK, new Vector3(-2.34f, 0, 1.53f), mushroomPickSprite, 0, 5, new List<int> { 6 }));

        // Raw prefab 220 differs from the 70 used with shamanSprite in sacredStones, so one sprite
        // can front several different prefabs.
        q.encounterList.Add(new MapEncounter(220, new Vector3(-3.12f, 0, 0.03f), shamanSprite, 0, 6, new List<int> { 7 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.EARTHWARRIOR, new Vector3(-1.94f, 0, -0.71f), earthfolkWarriorSprite, 0, 7, new List<int> { 8 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.GROVE, new Vector3(0.09f, 0, 0.14f), campSprite, 0, 8, new List<int> { 9, 10 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.RABBITHUNT, new Vector3(1.67f, 0, 1.16f), rabbitSprite, 0, 9, new List<int> { 11 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.MUSHROOMPICK, new Vector3(1.74f, 0, -0.69f), mushroomPickSprite, 0, 10, new List<int> { 12 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.EARTHWARRIOR, new Vector3(3.55f, 0, 0.88f), earthfolkWarriorSprite, 0, 11, new List<int> { 13 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.INJUREDHIISI, new Vector3(3.5f, 0, -0.44f), injuredHiisiSprite, 0, 12, new List<int> { 13 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.GROVE, new Vector3(5.23f, 0, 0.28f), campSprite, 0, 13, new List<int> { 14 }));

        // Entries 14 and 23 sit at the same coordinates (7.06, -0.1), so moving one without the
        // other splits the den into two places.
        q.encounterList.Add(new MapEncounter(QuestLibrary.BEARBOSS, new Vector3(7.06f, 0, -0.1f), bossBearSprite, 0, 14, new List<int> { 999 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.WOLF, new Vector3(0.77f, 0, 6.23f), wolfSprite, 0, 15, new List<int> { 16, 19 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.EARTHWARRIOR, new Vector3(2.64f, 0, 6.33f), earthfolkWarriorSprite, 0, 16, new List<int> { 17 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.CLOUDBERRIES, new Vector3(4.33f, 0, 5.51f), cloudberriesSprite, 0, 17, new List<int> { 18 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.DARKWOLF, new Vector3(1.88f, 0, 4.9f), darkWolfSprite, 0, 19, new List<int> { 20 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.MUSHROOMPICK, new Vector3(3.37f, 0, 4.09f), mushroomPickSprite, 0, 20, new List<int> { 18 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.INJUREDHIISI, new Vector3(5.2f, 0, 4.09f), injuredHiisiSprite, Regions.Bog, 18, new List<int> { 21 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.CLOUDBERRIES, new Vector3(6.83f, 0, 3.28f), cloudberriesSprite, Regions.Bog, 21, new List<int> { 22 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.GROVE, new Vector3(7.47f, 0, 1.61f), campSprite, 0, 22, new List<int> { 23 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.BEARBOSSNOBUFF, new Vector3(7.06f, 0, -0.1f), bossBearSprite, 0, 23, new List<int> { 999 }));

        return q;
    }

    /// <summary>
    /// Builds Nyyrikki's second quest. Starts 1 and 4 lead to 8 (BEAR) by 1, 2, 3 or by 4, 5, 6,
    /// where 3 and 6 use the SURERABBIT and SUREFISH ids. Entry 9 (raw 210) forks to 10 and 11 or
    /// to 12 and 13, which rejoin at 14. The route then runs 15 ELKCHILL, 16 raw 370, 17 ELKSWAMP
    /// and 18 ELKFIGHT. The last follow-up, 19, names no entry in this quest.
    /// </summary>
    public Quest elkOfTheHiisiQuest()
    {
        Quest q = new Quest
        {
            id = 5,
            name = "Elk",
            description = "Elk",

            story = "The dawn brings another vision.|“The Hiisi Tyrant has used curious magic to construct a monstrous elk out of stones and wood, roots and rock. It is magnificent, I must have its head!”|“The glory of the hunt awaits in the eastern mires. \n " +
            "A true hunter must get inside the mind of the prey and follow their every move like a shadow.”",

            endStory = "“Marvelous. Bring the trophy to my Shrine immediately!” | You head back to the safety of the Sacred Stones for the night.",
            god = God.Nyyrikki,
            encounterList = new List<MapEncounter>(),
            startingEncounters = new List<int>()
        };
        // Both starts lead to 8; the route from 4 passes a camp, 5, before the SUREFISH entry.
        q.startingEncounters.Add(1);
        q.startingEncounters.Add(4);

        q.encounterList.Add(new MapEncounter(QuestLibrary.WOLF, new Vector3(-1.66f, 0, 6.48f), wolfSprite, 0, 1, new List<int> { 2 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.INJUREDHIISI, new Vector3(-2.33f, 0, 5.06f), injuredHiisiSprite, 0, 4, new List<int> { 5 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.MUSHROOMPICK, new Vector3(-0.14f, 0, 6.56f), mushroomPickSprite, 0, 2, new List<int> { 3 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.SURERABBIT, new Vector3(1.17f, 0, 5.97f), rabbitSprite, 0, 3, new List<int> { 8 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.GROVE, new Vector3(-1.11f, 0, 4.21f), campSprite, 0, 5, new List<int> { 6 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.SUREFISH, new Vector3(0.67f, 0, 3.71f), fishingSprite, Regions.Lakeside, 6, new List<int> { 8 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.BEAR, new Vector3(1.93f, 0, 4.66f), normalBearSprite, 0, 8, new List<int> { 9 }));

        // Raw prefab 210 with helpfulTonttuSprite, the same id and sprite as entry 10 of
        // ikuTursoQuest.
        q.encounterList.Add(new MapEncounter(210, new Vector3(3.57f, 0, 4.64f), helpfulTonttuSprite, 0, 9, new List<int> { 10, 12 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.DARKWOLF, new Vector3(5.07f, 0, 5.32f), darkWolfSprite, Regions.Bog, 10, new List<int> { 11 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.CLOUDBERRIES, new Vector3(6.56f, 0, 5.23f), cloudberriesSprite, 0, 11, new List<int> { 14 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.CLOUDBERRIES, new Vector3(4.95f, 0, 3.85f), cloudberriesSprite, Regions.Bog, 12, new List<int> { 13 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.EARTHWARRIOR, new Vector3(6.51f, 0, 3.46f), earthfolkWarriorSprite, Regions.Bog, 13, new List<int> { 14 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.GROVE, new Vector3(7.89f, 0, 4.37f), campSprite, Regions.Bog, 14, new List<int> { 15 }));

        // All three elk entries share elkSprite and Regions.Swamp and differ only by prefab id and
        // position, so the icon alone does not tell them apart.
        q.encounterList.Add(new MapEncounter(QuestLibrary.ELKCHILL, new Vector3(9.600000f, 0, 4.19f), elkSprite, Regions.Swamp, 15, new List<int> { 16 }));

        q.encounterList.Add(new MapEncounter(370, new Vector3(11.25f, 0, 4.54f), robberSprite, Regions.Bog, 16, new List<int> { 17 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.ELKSWAMP, new Vector3(12.41f, 0, 5.45f), elkSprite, Regions.Swamp, 17, new List<int> { 18 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.ELKFIGHT, new Vector3(12.78f, 0, 7.03f), elkSprite, Regions.Swamp, 18, new List<int> { 19 }));

        return q;
    }

    /// <summary>
    /// Builds Nyyrikki's last quest. Start 1 forks to 2 and 3 or to 5 and 6, meets at 7, and passes
    /// 8 to the HIISIDANGER entry, 9. That entry forks again, to 10, 11 and 12 (raw 100) or to 13,
    /// 14 and 15. The branches meet at 16 and reach MOUNTAINKING at 17. The route then continues
    /// through 18, 19 (WATERMAIDENGOLD) and 20, and returns to the same spot for MOUNTAINKINGRETURN
    /// at 21.
    /// </summary>
    public Quest mountainKingQuest()
    {

        // This quest also sets altEndStory. Nothing in this class chooses between endStory and
        // altEndStory; the Quest's reader makes that choice.
        Quest q = new Quest
        {
            id = 6,
            name = "Mountain King",
            description = "Mountain King",
            story =

            "The dawn brings another vision.|" +
            "“The ruler of all Hiisi, the Crowned Tyrant has plans to steal back the Elk's skull and demolish my Shrine as revenge. Head to the mountains and solve the threat by force by words.”",

            endStory =

            "“The Crowned Tyrant is dead and the shrine is safe! The fragment of Sampo shall be your trophy!” | " +
            "“The last Sampo part lies within the forest under my father Tapio’s safeguard. Stop lingering and start your journey swiftly!” | " +
            "A vivid vision of an unseen regionenters your mind and guides your path to the south.",
            altEndStory =
            "“The shrine is safe! A true hunter must know the balance between bloodshed and mercy. Here's your trophy, the fragment of Sampo!” | " +
            "“The last Sampo part lies within the forest under my father Tapio’s safeguard. Stop lingering and start your journey swiftly!” | " +
            "A vivid vision of an unseen regionenters your mind and guides your path to the south.",
            god = God.Nyyrikki,

            encounterList = new List<MapEncounter>(),
            startingEncounters = new List<int>()
        };

        q.startingEncounters.Add(1);

        // HIISI appears again at 14, so a prefab id may occur several times in one quest, each
        // occurrence being a separate entry with its own id.
        q.encounterList.Add(new MapEncounter(QuestLibrary.HIISI, new Vector3(-1.412947f, 0, 6.034057f), hiisiSprite, 0, 1, new List<int> { 2, 5 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.ROBBER, new Vector3(0.3370528f, 0, 6.314057f), robberSprite, 0, 2, new List<int> { 3 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.MUSHROOMPICK, new Vector3(1.877053f, 0, 5.584057f), mushroomPickSprite, 0, 3, new List<int> { 7 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.EARTHWARRIOR, new Vector3(-0.4029465f, 0, 4.674057f), earthfolkWarriorSprite, 0, 5, new List<int> { 6 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.FISH, new Vector3(1.027053f, 0, 3.754056f), fishingSprite, Regions.Lakeside, 6, new List<int> { 7 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.GROVE, new Vector3(2.980000f, 0, 4.060000f), campSprite, 0, 7, new List<int> { 8 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.FISH, new Vector3(4.060000f, 0, 3.100000f), fishingSprite, Regions.Bog, 8, new List<int> { 9 }));

        // The HIISIDANGER entry is where the two later branches split, and they meet again at 16.
        q.encounterList.Add(new MapEncounter(QuestLibrary.HIISIDANGER, new Vector3(5.497054f, 0, 2.884056f), hiisiInDanger, 0, 9, new List<int> { 10, 13 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.CLOUDBERRIES, new Vector3(6.637053f, 0, 3.884057f), cloudberriesSprite, Regions.Bog, 10, new List<int> { 11 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.EARTHWARRIOR, new Vector3(7.977054f, 0, 4.494057f), earthfolkWarriorSprite, Regions.Bog, 11, new List<int> { 12 }));

        q.encounterList.Add(new MapEncounter(100, new Vector3(9.357054f, 0, 3.834056f), encounterSprite, Regions.Bog, 12, new List<int> { 16 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.MUSHROOMPICK, new Vector3(5.997054f, 0, 1.494056f), mushroomPickSprite, 0, 13, new List<int> { 14 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.HIISI, new Vector3(7.747053f, 0, 1.144056f), hiisiSprite, 0, 14, new List<int> { 15 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.INJUREDHIISI, new Vector3(9.167053f, 0, 1.824056f), injuredHiisiSprite, 0, 15, new List<int> { 16 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.GROVE, new Vector3(10.567050f, 0, 2.534056f), campSprite, Regions.Bog, 16, new List<int> { 17 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.MOUNTAINKING, new Vector3(12.127050f, 0, 2.134056f), mountainKing, Regions.Mountains, 17, new List<int> { 18 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.EARTHWARRIOR, new Vector3(11.250000f, 0, 1.050000f), earthfolkWarriorSprite, 0, 18, new List<int> { 19 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.WATERMAIDENGOLD, new Vector3(11.017050f, 0, -0.3959441f), watermaidenSprite, Regions.Lakeside, 19, new List<int> { 20 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.GROVE, new Vector3(12.610000f, 0, 0.290000f), campSprite, 0, 20, new List<int> { 21 }));

        // Uses the exact coordinates of entry 17; the two Mountain King entries stay on one spot
        // only while these vectors are kept equal.
        q.encounterList.Add(new MapEncounter(QuestLibrary.MOUNTAINKINGRETURN,
             new Vector3(12.127050f, 0, 2.134056f),
             mountainKing, Regions.Mountains, 21, new List<int> { 999 }));

        return q;
    }

    /// <summary>
    /// Builds Tapio's first quest. Starts 1 and 4 reach the camp, 3, by 1 and 2 or by 4, 5 and 6,
    /// then pass 7 (SUREDEERHUNT) and 8 (LUMIWORRIED). From 8 a single chain runs east to 12 at x
    /// 12.24, then back west through 13 to 16. It ends at 17, LUMIANDTONTTUMEET, on the same
    /// coordinates as 8.
    /// </summary>
    public Quest netherFolkQuest()
    {
        Quest q = new Quest
        {
            id = 7,
            name = "Sir",
            description = "Netherfolk",
            story = "The dawn brings another vision.|“Greetings, child! I am Tapio, the God of Forests and guardian of all living. Help me redeem this corrupted land I'll gladly grant you the final piece of Sampo.” | “I sense suffering in these woods. The Great Tree, the keeper of balance that binds the realms of the living and the dead is under a mysterious threat. Head east and seek out the cause of nature’s torment.”",
            endStory = "“You have shown kindness and compassion. You may have what it takes to bring harmony to this tormented land.” | You head back to the safety of the Sacred Stones for the night.",
            altEndStory = "“You have shown kindness and compassion. You may have what it takes to bring harmony to this tormented land.” | You head back to the safety of the Sacred Stones for the night.",
            god = God.Tapio,
            encounterList = new List<MapEncounter>(),
            startingEncounters = new List<int>()
        };

        // Routes from both starts meet at id 3, which is declared after 6.
        q.startingEncounters.Add(1);
        q.startingEncounters.Add(4);

        q.encounterList.Add(new MapEncounter(QuestLibrary.BEAR, new Vector3(-1.540000f, 0, 3.060000f), normalBearSprite, 0, 1, new List<int> { 2 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.MUSHROOMPICK, new Vector3(-0.050000f, 0, 2.360000f), mushroomPickSprite, 0, 2, new List<int> { 3 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.HIISI, new Vector3(-2.700000f, 0, 1.810000f), hiisiSprite, 0, 4, new List<int> { 5 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.RABBITHUNT, new Vector3(-1.780000f, 0, 0.440000f), rabbitSprite, Regions.Lakeside, 5, new List<int> { 6 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.EARTHWARRIOR, new Vector3(-0.080000f, 0, 0.180000f), earthfolkWarriorSprite, 0, 6, new List<int> { 3 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.GROVE, new Vector3(1.170000f, 0, 1.150000f), campSprite, 0, 3, new List<int> { 7 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.SUREDEERHUNT, new Vector3(2.630000f, 0, 0.750000f), deerSprite, 0, 7, new List<int> { 8 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.LUMIWORRIED, new Vector3(4.430000f, 0, 0.690000f), lumiSprite, 0, 8, new List<int> { 9 }));

        // Every entry from here to 17 is in Regions.Deadlands.
        q.encounterList.Add(new MapEncounter(QuestLibrary.NETHERFOLKTWO, new Vector3(6.470000f, 0, 0.960000f), netherfolkSprite, Regions.Deadlands, 9, new List<int> { 10 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.DEADLANDCAMP, new Vector3(8.500000f, 0, 1.220000f), campSprite, Regions.Deadlands, 10, new List<int> { 11 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.NETHERSORCERERS, new Vector3(10.270000f, 0, 1.790000f), netherfolkSorcerer, Regions.Deadlands, 11, new List<int> { 12 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.TONTTUINGRAYLAND, new Vector3(12.240000f, 0, 2.540000f), worriedTonttuSprite, Regions.Deadlands, 12, new List<int> { 13 }));

        // Entries 13 to 15 use the generic encounterSprite, so the LEFT, MIDDLE and RIGHT prefabs
        // look alike on the map and differ only by id and position.
        q.encounterList.Add(new MapEncounter(QuestLibrary.NETHERLEFT, new Vector3(11.560000f, 0, 1.290000f), encounterSprite, Regions.Deadlands, 13, new List<int> { 14 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.NETHERMIDDLE, new Vector3(10.040000f, 0, 0.490000f), encounterSprite, Regions.Deadlands, 14, new List<int> { 15 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.NETHERRIGHT, new Vector3(8.230000f, 0, 0.260000f), encounterSprite, Regions.Deadlands, 15, new List<int> { 16 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.NETHERFOLKSTACK, new Vector3(6.100000f, 0, 0.220000f), netherfolkSprite, Regions.Deadlands, 16, new List<int> { 17 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.LUMIANDTONTTUMEET, new Vector3(4.430000f, 0, 0.690000f), lumiSprite, Regions.Deadlands, 17, new List<int> { 999 }));

        return q;
    }

    /// <summary>
    /// Builds Tapio's second quest. From start 1 (SHAMANOAK), entry 2 forks to 3 and 4 or to 5 and
    /// 6, meeting at the Deadlands camp, 7. Entry 8 forks to 9 and 10 (mist, dead shrooms) or to 11
    /// (sorcerers), and both reach GREATOAK at 12. The chain then runs through 13, 14 (raw 690) and
    /// the second camp, 15, to FIERYHIISI at 16.
    /// </summary>
    public Quest greatOakQuest()
    {
        Quest q = new Quest
        {
            id = 8,
            name = "The Great Oak",
            description = "The Great Oak",
            story =
            "The dawn brings another vision.|“The corruption within the Great Oak must be cleansed or it will spread to the entire realm. The Shaman holds the secrets to purifying the land. Seek her out wisdom.” ",
            endStory =
            "“You're wounded and weary. It is time to rest before the final challenge, my child.” | You head back to the safety of the Sacred Stones for the night.",
            altEndStory = string.Empty,
            god = God.Tapio,
            encounterList = new List<MapEncounter>(),
            startingEncounters = new List<int>()
        };
        q.startingEncounters.Add(1);

        q.encounterList.Add(new MapEncounter(QuestLibrary.SHAMANOAK, new Vector3(-1.840000f, 0, 4.420000f), shamanSprite, 0, 1, new List<int> { 2 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.FISH, new Vector3(-0.720000f, 0, 5.830000f), fishingSprite, Regions.Lakeside, 2, new List<int> { 3, 5 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.SUREDEERHUNT, new Vector3(1.200000f, 0, 5.950000f), deerSprite, 0, 3, new List<int> { 4 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.BEAR, new Vector3(2.620000f, 0, 5.330000f), normalBearSprite, 0, 4, new List<int> { 7 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.SURERABBIT, new Vector3(0.370000f, 0, 4.460000f), rabbitSprite, 0, 5, new List<int> { 6 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.EARTHWARRIOR, new Vector3(2.140000f, 0, 3.770000f), earthfolkWarriorSprite, 0, 6, new List<int> { 7 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.DEADLANDCAMP, new Vector3(3.880000f, 0, 4.240000f), campSprite, Regions.Deadlands, 7, new List<int> { 8 }));

        // The second fork: 9 reaches 12 through 10, while 11 goes to 12 directly.
        q.encounterList.Add(new MapEncounter(QuestLibrary.OAKSTACKNETHERFOLK, new Vector3(5.610000f, 0, 4.130000f), netherfolkSprite, Regions.Deadlands, 8, new List<int> { 9, 11 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.MALIGANTMIST, new Vector3(6.570000f, 0, 2.740000f), mistSprite, Regions.Deadlands, 9, new List<int> { 10 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.DEADSHROOMS, new Vector3(8.250000f, 0, 2.870000f), deadShroomSprite, Regions.Deadlands, 10, new List<int> { 12 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.NETHERSORCERERS, new Vector3(7.380000f, 0, 4.170000f), netherfolkSorcerer, Regions.Deadlands, 11, new List<int> { 12 }));

        // Both branches from 8 meet at GREATOAK; everything after it is a single chain.
        q.encounterList.Add(new MapEncounter(QuestLibrary.GREATOAK, new Vector3(9.010000f, 0, 3.980000f), oakSprite, Regions.Deadlands, 12, new List<int> { 13 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.MALIGANTMIST, new Vector3(10.45f, 0, 4.18f), mistSprite, Regions.Deadlands, 13, new List<int> { 14 }));

        q.encounterList.Add(new MapEncounter(690, new Vector3(11.13f, 0, 5.30f), encounterSprite, Regions.Deadlands, 14, new List<int> { 15 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.DEADLANDCAMP, new Vector3(11.06f, 0, 6.58f), campSprite, Regions.Deadlands, 15, new List<int> { 16 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.FIERYHIISI, new Vector3(12.13f, 0, 7.68f), fieryHiisiSprite, Regions.Deadlands, 16, new List<int> { 999 }));

        return q;
    }

    /// <summary>
    /// Builds the quest returned for number 9. Entries 1 and 2 lead to the LOUHISHAMAN entry, 3,
    /// which forks to 4 and 5 or to 6 and 7. Both branches meet at 8, the SKILLRESETENCOUNTER drawn
    /// with springSprite. The chain then runs through 9 and 10 and ends at 11, LOUHIZOMBIEFIGHT.
    /// </summary>
    public Quest louhiQuest()
    {
        Quest q = new Quest
        {
            id = 8,
            name = "The time for purification is nigh! Cleanse the Great Oak before Louhi corrupts it.",
            description = "The time for purification is nigh! Cleanse the Great Oak before Louhi corrupts it.",
            story =
            "The dawn brings another vision.|“The time for purification is nigh! Cleanse the Great Oak before Louhi corrupts it.”",
            endStory =
            "“Tremendous! The North is saved and you’ve earned the final fragment of Sampo! Go now, and return victoriously to your loved ones!” | The fragments start glowing and fuse together. Sampo, the golden mill of endless food and riches is complete! You begin your long journey home.",
            altEndStory = string.Empty,
            god = God.Tapio,
            encounterList = new List<MapEncounter>(),
            startingEncounters = new List<int>() 
        };
        q.startingEncounters.Add(1);

        q.encounterList.Add(new MapEncounter(QuestLibrary.MUSHROOMPICK, new Vector3(-1.860000f, 0, 4.040000f), mushroomPickSprite, 0, 1, new List<int> { 2 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.FISH, new Vector3(-1.390000f, 0, 5.460000f), fishingSprite, Regions.Lakeside, 2, new List<int> { 3 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.LOUHISHAMAN, new Vector3(0.150000f, 0, 5.93f), shamanSprite, Regions.Lakeside, 3, new List<int> { 4, 6 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.RABBITHUNT, new Vector3(2.000000f, 0, 5.92f), rabbitSprite, 0, 4, new List<int> { 5 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.DARKWOLF, new Vector3(3.48f, 0, 5.40f), darkWolfSprite, Regions.Deadlands, 5, new List<int> { 8 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.DEERHUNT, new Vector3(1.180000f, 0, 4.56f), deerSprite, 0, 6, new List<int> { 7 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.BEAR, new Vector3(2.8400000f, 0, 3.990000f), normalBearSprite, 0, 7, new List<int> { 8 }));

        // Both branches from 3 meet here, so every route through this quest passes the
        // springSprite entry.
        q.encounterList.Add(new MapEncounter(QuestLibrary.SKILLRESETENCOUNTER, new Vector3(4.43f, 0, 4.18f), springSprite, Regions.Deadlands, 8, new List<int> { 9 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.MALIGANTMIST, new Vector3(5.96f, 0, 4.18f), mistSprite, Regions.Deadlands, 9, new List<int> { 10 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.NETHERSORCERERS, new Vector3(7.47f, 0, 4.140000f), netherfolkSorcerer, Regions.Deadlands, 10, new List<int> { 11 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.LOUHIZOMBIEFIGHT, new Vector3(9.03f, 0, 4.11f), louhiSprite, Regions.Deadlands, 11, new List<int> { 999 }));

        return q;
    }

    // This quest has placeholders only
    public Quest endQuest()
    {

        // Unlike every other builder, this initializer leaves startingEncounters unset, so it
        // holds whatever the Quest type gives it by default.
        Quest q = new Quest
        {
            id = 4,
            name = "KILL",
            description = "KILL",
            story = "KILL",
            endStory = "KILLED",
            god = God.Ahti,
            encounterList = new List<MapEncounter>()
        };
        // These 27 entries use a different MapEncounter constructor. After the prefab id, position
        // and sprite come three plain ints, 1, 0 and 4 in each, and no follow-up list. NAKKI and
        // raw id 110 alternate on integer x/z points from (1, 1) to (8, 1).
        q.encounterList.Add(new MapEncounter(NAKKI, new Vector3(1f, 0, 1f), nakkiSprite, 1, 0, 4));
        q.encounterList.Add(new MapEncounter(110, new Vector3(1f, 0, 2f), hiisiSprite, 1, 0, 4));
        q.encounterList.Add(new MapEncounter(NAKKI, new Vector3(1f, 0, 3f), nakkiSprite, 1, 0, 4));
        q.encounterList.Add(new MapEncounter(110, new Vector3(1f, 0, 4f), hiisiSprite, 1, 0, 4));
        q.encounterList.Add(new MapEncounter(NAKKI, new Vector3(1f, 0, 5f), nakkiSprite, 1, 0, 4));
        q.encounterList.Add(new MapEncounter(110, new Vector3(2f, 0, 1f), hiisiSprite, 1, 0, 4));
        q.encounterList.Add(new MapEncounter(NAKKI, new Vector3(2f, 0, 2f), nakkiSprite, 1, 0, 4));
        q.encounterList.Add(new MapEncounter(110, new Vector3(2f, 0, 3f), hiisiSprite, 1, 0, 4));
        q.encounterList.Add(new MapEncounter(NAKKI, new Vector3(2f, 0, 4f), nakkiSprite, 1, 0, 4));
        q.encounterList.Add(new MapEncounter(110, new Vector3(3f, 0, 1f), hiisiSprite, 1, 0, 4));
        q.encounterList.Add(new MapEncounter(NAKKI, new Vector3(3f, 0, 2f), nakkiSprite, 1, 0, 4));
        q.encounterList.Add(new MapEncounter(110, new Vector3(3f, 0, 3f), hiisiSprite, 1, 0, 4));
        q.encounterList.Add(new MapEncounter(NAKKI, new Vector3(3f, 0, 4f), nakkiSprite, 1, 0, 4));
        q.encounterList.Add(new MapEncounter(110, new Vector3(3f, 0, 5f), hiisiSprite, 1, 0, 4));
        q.encounterList.Add(new MapEncounter(NAKKI, new Vector3(4f, 0, 1f), nakkiSprite, 1, 0, 4));
        q.encounterList.Add(new MapEncounter(110, new Vector3(4f, 0, 2f), hiisiSprite, 1, 0, 4));
        q.encounterList.Add(new MapEncounter(NAKKI, new Vector3(4f, 0, 3f), nakkiSprite, 1, 0, 4));
        q.encounterList.Add(new MapEncounter(110, new Vector3(4f, 0, 4f), hiisiSprite, 1, 0, 4));
        q.encounterList.Add(new MapEncounter(NAKKI, new Vector3(5f, 0, 1f), nakkiSprite, 1, 0, 4));
        q.encounterList.Add(new MapEncounter(110, new Vector3(5f, 0, 2f), hiisiSprite, 1, 0, 4));
        q.encounterList.Add(new MapEncounter(NAKKI, new Vector3(5f, 0, 3f), nakkiSprite, 1, 0, 4));
        q.encounterList.Add(new MapEncounter(110, new Vector3(5f, 0, 4f), hiisiSprite, 1, 0, 4));
        q.encounterList.Add(new MapEncounter(NAKKI, new Vector3(6f, 0, 1f), nakkiSprite, 1, 0, 4));
        q.encounterList.Add(new MapEncounter(110, new Vector3(6f, 0, 2f), hiisiSprite, 1, 0, 4));
        q.encounterList.Add(new MapEncounter(NAKKI, new Vector3(7f, 0, 3f), nakkiSprite, 1, 0, 4));
        q.encounterList.Add(new MapEncounter(110, new Vector3(7f, 0, 4f), hiisiSprite, 1, 0, 4));
        q.encounterList.Add(new MapEncounter(NAKKI, new Vector3(8f, 0, 1f), nakkiSprite, 1, 0, 4));
        return q;
    }


    /// <summary>
    /// Builds a quest whose graph has cycles and no 999 end. Entry 7 lists four follow-ups, 8, 6, 1
    /// and 4, and the chain from 8 to 17 leads back to 7. Shorter loops also return to 7: 6 goes to
    /// 3, and 3 goes to 7, so 7, 6, 3, 7 is one loop.
    /// </summary>
    public Quest devQuest()
    {
        Quest q = new Quest
        {
            id = 3,
            name = "KILL",
            description = "KILL",
            story = "KILL",
            endStory = "KILLED",
            god = God.Ahti,
            encounterList = new List<MapEncounter>(),
        startingEncounters = new List<int>()
        };

        // Both starts, 3 and 7, are also reached from inside the graph: 3 from 2 and 6, and 7 from
        // 3 and 17.
        q.startingEncounters.Add(3);
        q.startingEncounters.Add(7);

        q.encounterList.Add(new MapEncounter(QuestLibrary.EARTHWARRIOR, new Vector3(-1.54f, 0, 3.06f), earthfolkWarriorSprite, 0, 1, new List<int> { 2 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.EARTHWARRIOR, new Vector3(-0.05f, 0, 2.36f), earthfolkWarriorSprite, 0, 2, new List<int> { 3 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.EARTHWARRIOR, new Vector3(-2.7f, 0, 1.81f), earthfolkWarriorSprite, 0, 4, new List<int> { 5 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.EARTHWARRIOR, new Vector3(-1.78f, 0, 0.44f), earthfolkWarriorSprite, Regions.Lakeside, 5, new List<int> { 6 }));

        // This SUREFISH entry, like the SUREDEERHUNT entry at 7, is drawn with campSprite rather
        // than the fishing or deer icon used elsewhere.
        q.encounterList.Add(new MapEncounter(QuestLibrary.SUREFISH, new Vector3(-0.08f, 0, 0.18f), campSprite, 0, 6, new List<int> { 3 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.NETHERSORCERERS, new Vector3(1.17f, 0, 1.15f), netherfolkSorcerer, 0, 3, new List<int> { 7 }));

        // Entry 7 is the hub of this graph; its follow-ups reach every other entry, since 1, 4 and
        // 6 lead through 3 back to 7, and 8 starts the long chain.
        q.encounterList.Add(new MapEncounter(QuestLibrary.SUREDEERHUNT, new Vector3(2.630000f, 0, 0.750000f), campSprite,
            0, 7, new List<int> { 8, 6, 1, 4}));

        q.encounterList.Add(new MapEncounter(QuestLibrary.DARKWOLF, new Vector3(4.430000f, 0, 0.690000f), darkWolfSprite, 0, 8, new List<int> { 9 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.DARKWOLF, new Vector3(6.470000f, 0, 0.960000f), darkWolfSprite, Regions.Deadlands, 9, new List<int> { 10 }));


        q.encounterList.Add(new MapEncounter(QuestLibrary.INJUREDHIISI, new Vector3(8.500000f, 0, 1.220000f), injuredHiisiSprite, Regions.Deadlands, 10, new List<int> { 11 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.EARTHWARRIOR, new Vector3(10.270000f, 0, 1.790000f), earthfolkWarriorSprite, Regions.Deadlands, 11, new List<int> { 12 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.BEAR, new Vector3(12.240000f, 0, 2.540000f), normalBearSprite, Regions.Deadlands, 12, new List<int> { 13 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.BEARBOSS, new Vector3(11.56f, 0, 1.29f), bossBearSprite, Regions.Deadlands, 13, new List<int> { 14 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.ELKFIGHT, new Vector3(10.040000f, 0, 0.490000f), elkSprite, Regions.Deadlands, 14, new List<int> { 15 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.MOUNTAINKING, new Vector3(8.230000f, 0, 0.26f), mountainKing, Regions.Deadlands, 15, new List<int> { 16 }));

        q.encounterList.Add(new MapEncounter(QuestLibrary.NETHERFOLKSTACK, new Vector3(6.100000f, 0, 0.22f), netherfolkSprite, Regions.Deadlands, 16, new List<int> { 17 }));

        // Entry 17 leads back to 7, closing the loop 7, 8, 9 and onward to 17, then 7 again.
        q.encounterList.Add(new MapEncounter(QuestLibrary.FIERYHIISI, new Vector3(4.430000f, 0, 0.690000f), fieryHiisiSprite, Regions.Deadlands, 17, new List<int> { 7 }));

        return q;
    }


}
