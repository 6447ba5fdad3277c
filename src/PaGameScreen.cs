/*
 * Holds the pirate adventure screen's tuning constants and game state, sets up a new or loaded
 * game, and builds the shared on-screen controls. Either constructor first calls Initialise to
 * build the ship, character, combatant and battle lists, the player stats and the per-map tables;
 * the load constructor then writes saved values over them. LoadContent adds a black underlay, pads
 * the map lists once more and calls JumpToLocation, which clears the per-scene fields and runs the
 * handler for gameLocation. The map, inventory and save buttons and the character portrait are
 * each built only while their entity manager is empty, so calling them again does nothing. Voice
 * cues tracked by AudioPlayed play at most once per screen instance.
 */
using System;
using System.Collections.Generic;
using _Core;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace _Game
{
    internal partial class PaGameScreen : GameScreen
    {
        const int textFadeTime = 200;
        const int backgroundFadeTime = 250;
        const int ScrollingTextScreenFadeTime = 100;
        const float musicDuckingVolume = 0.1f;
        const string successSound = "audio/sfx/piano_chord_c_major_2";
        const string foundMirrorPieceSound = "audio/sfx/found_mirror_piece";
        const string goldSound = "audio/sfx/coins_dropping";
        const string explosionSound = "audio/sfx/loud_big_explosion";
        const string treeFallDownSound = "audio/sfx/tree_fall_down";
        const int GoldFromGoverness = 1500;
        const int PortCrownPocketWatchMissionGoldReward = 150;
        const int PortCrownBottleOfChampagneMissionGoldReward = 200;
        const int InformationAboutGovernorsMansionGoldReward = 150;
        const int LovesickSailorGoldReward = 150;
        const int LostFortMapGoldReward = 150;
        const int MinRandomGoldReward = 100;
        const int MaxRandomGoldReward = 200;
        const int SpadeCostInGold = 50;
        const int CrowbarCostInGold = 50;
        const int AxeCostInGold = 50;
        const int LockpickCostInGold = 50;
        const int BottleOfWineCostInGold = 50;
        const int PerfumeCostInGold = 50;
        const int WomansHatCostInGold = 50;
        const int LanternCostInGold = 50;
        const int GunpowderBarrelCostInGold = 100;
        const int GovernorsMansionBurglarlyFine = 100;
        const int PortScummMuggedCost = 50;
        const int PortCrownTravernWenchMuggedCost = 50;
        const int DressOfManyColoursCost = 100;
        const int VoodooCharmsCost = 100;
        const int MinPlayerGold = 50;
        const int MinPlayerCrew = 0;
        const int MinHullStrength = 0;
        public bool exitGame = false; 
        // The shipyard's indexes into playerStats, one per PlayerStatType slot.
        public const int playerGoldIndex = (int)PlayerStatType.Gold;
        public const int playerCrewIndex = (int)PlayerStatType.Crew;
        public const int playerShipTypeIndex = (int)PlayerStatType.ShipType;
        public const int playerHullIndex = (int)PlayerStatType.ShipHull;
        public const int playerSpeedIndex = (int)PlayerStatType.ShipSpeed;
        public const int playerCannonsIndex = (int)PlayerStatType.ShipNumCannons;
        public bool jumpToLocation = false;

        #region fields

        bool debug = false;
        int previousMusicIndex = 0;
        int timeUntilMusicChange = 0;
        int TimeUntilPlayMusic = 0;
        float musicPreDuckingVolume = 0;
        bool isDuckingMusic = false;
        Color ColorText = Color.White;
        String background = string.Empty;
        /// <summary>
        /// Each manager holds one layer of entities. AddMapButton, AddInventoryButton,
        /// AddSaveButton and UpdateCharacter treat an empty manager as "not built yet" and a
        /// non-empty one as "already shown".
        /// </summary>
        EntityManager entityManagerUnderlayBackground = new EntityManager();
        EntityManager entityManagerBackground = new EntityManager();
        EntityManager entityManagerChoices = new EntityManager();
        EntityManager entityManagerMap = new EntityManager();
        EntityManager entityManagerInventory = new EntityManager();
        EntityManager entityManagerText = new EntityManager();
        EntityManager entityManagerSavegameText = new EntityManager();
        EntityManager entityManagerCharacter = new EntityManager();
        public EntityManager entityManagerResources = new EntityManager();
        /// <summary>
        /// Max means no map applies, and ShowMap does nothing while map is Max.
        /// </summary>
        public PirateAdventureMap map = PirateAdventureMap.Max;
        String mapLocationDescription = string.Empty;
        public Point mapCurrentLocation = new Point();
        /// <summary>
        /// One list of revealed cells per PirateAdventureMap value. InitMapLocationsRevealed pads
        /// it to that many lists, and a loaded save replaces the whole list.
        /// </summary>
        public List<List<Point>> mapLocationsRevealed = new List<List<Point>>();
        public List<Point> mapStartScreenPosition = new List<Point>();
        public List<Point> mapStartLocation = new List<Point>();
        public List<float> mapLocationScale = new List<float>();
        public List<PirateAdventureAction> actions = new List<PirateAdventureAction>();
        /// <summary>
        /// Both constructors overwrite this Max default before LoadContent reads it in
        /// JumpToLocation.
        /// </summary>
        public PirateAdventureLocation gameLocation = PirateAdventureLocation.Max;
        public PirateAdventureLocation oceanMapLocation = PirateAdventureLocation.Max;
        public List<String> characters = new List<String>();
        /// <summary>
        /// Max means no character, and UpdateCharacter clears the portrait layer while it is Max.
        /// </summary>
        PirateAdventureCharacter character = PirateAdventureCharacter.Max;
        public List<Ship> ships = new List<Ship>();
        /// <summary>
        /// Filled to one slot per PlayerStatType by InitPlayerStats, then replaced by the saved
        /// list when loading, so it must stay that long for the index constants above.
        /// </summary>
        public List<int> playerStats = new List<int>();
        int previousRandomChoice = -1;
        public List<Combatant> combatantDB = new List<Combatant>();
        /// <summary>
        /// A battle's position in this list is also the index its saved strength is matched to in
        /// the load constructor, so reordering or inserting battles in InitBattles shifts which
        /// saved strength each one receives.
        /// </summary>
        public List<Battle> battles = new List<Battle>();
        public BattleEnemy battleEnemy = BattleEnemy.Max;
        public BattleOutcome battleOutcome = BattleOutcome.Max;
        bool portCrownHarborEVisited = false;
        int numTimesOpenedBox = 0;

        /// <summary>
        /// One flag per AudioPlayed value, read by casting the value to an index, so every
        /// AudioPlayed value used here must be below 47.
        /// </summary>
        bool[] audioPlayed = new bool[47];

        /// <summary>
        /// Sets the flag before playing, so each cue is tried once per screen instance. The flag is
        /// set even when voice is disabled, because that check happens only in the string overload,
        /// so a cue skipped while voice is off will not play later when voice is turned on.
        /// </summary>
        private void PlayVoice(AudioPlayed type)
        {
            if (!this.audioPlayed[(int)type])
            {
                this.audioPlayed[(int)type] = true;
                // The enum value's name becomes the file name, so a cue resolves to "audio/voice/"
                // plus that name.
                this.PlayVoice(type.ToString());
            }
        }



        /// <summary>
        /// Handle of the last voice line started, kept so the next line can stop it and no two
        /// voice lines overlap.
        /// </summary>
        SoundHandle voiceHandle = null;
        private void PlayVoice(string text)
        {
            if (GameBase.ptr.AudioManager.VoiceEnabled)
            {
                // Stops and forgets any voice still playing before the new one starts. With voice
                // disabled, nothing is stopped or started and the old handle is kept.
                if (voiceHandle != null)
                {
                    GameBase.ptr.AudioManager.StopSound(voiceHandle);
                    voiceHandle = null;
                }
                voiceHandle = GameBase.ptr.AudioManager.PlayVoice("audio/voice/" + text);
            }
        }

        public Color gameScreenOverlayColor = Color.LightGray;
        public float gameScreenOverlayAlpha = 0.95f;

        #endregion fields

        public int battleGoldRewardMin = 50;
        public int battleGoldRewardMax = 100;
        public int minCrewToFight = 5;


        #region PaGameScreen

        public PaGameScreen(bool _debug)
        {
            // Initialise runs first because it builds the lists the later lines and LoadContent
            // depend on.
            Initialise();
            this.debug = _debug;
            // A new game begins on Port Crown's east harbour, with the ocean map position set to
            // Port Crown's start.
            this.gameLocation = PirateAdventureLocation.PortCrownHarbourE;
            this.oceanMapLocation = PirateAdventureLocation.PortCrownStart;
            // Difficulty is kept on the shared game object, so each new game screen resets it to
            // Normal for the whole game.
            GameBase.ptr.Difficulty = Difficulty.Normal;
            portCrownHarborEVisited = false;
            this.audioPlayed[this.audioPlayed.Length - 1] = false;
        }

        public PaGameScreen(PaStorage storage)
        {
            Initialise();
            // The saved location is used both as the scene to resume and as the ocean map
            // position.
            this.gameLocation = storage.gameLocation;
            this.oceanMapLocation = storage.gameLocation;
            // These three assignments replace the freshly initialised lists with the list objects
            // held by storage, so changes made during play go to those same objects.
            this.actions = storage.actions;
            this.playerStats = storage.playerStats;
            this.mapLocationsRevealed = storage.mapLocationsRevealed;
            // Entry i of the saved strengths goes to battles[i]. A save with fewer entries leaves
            // the later battles at their InitBattles strength, and the save must not hold more
            // entries than InitBattles creates.
            for (int index = 0; index < storage.battlesStrength.Count; ++index)
            {
                this.battles[index].strength = storage.battlesStrength[index];
            }
            portCrownHarborEVisited = true;
        }

        /// <summary>
        /// Builds one zero per PlayerStatType value, then sets the starting values: ship type None
        /// (7, no ship) and a crew of 1. Any code that indexes playerStats by PlayerStatType relies
        /// on this full-length list.
        /// </summary>
        void InitPlayerStats()
        {
            this.playerStats.Clear();
            for (int index = 0; index < (int)PlayerStatType.Max; ++index)
            {
                this.playerStats.Add(0);
            }
            this.playerStats[(int)PlayerStatType.ShipType] = (int)PirateAdventureShipType.None;
            this.playerStats[(int)PlayerStatType.Crew] = 1;
        }

        /// <summary>
        /// Fills parallel lists indexed by PirateAdventureMap value. Each triple of Adds covers one
        /// map: the screen position of its start cell, the start cell, and the draw scale. The
        /// twelve triples follow the same order as the names array in ShowMap, beginning with Port
        /// Crown, so reordering or inserting a triple shifts every later map. A later call rebuilds
        /// the triples and keeps the revealed lists there are, adding only those missing (all of
        /// them for a save from before version 2).
        /// </summary>
        void InitMapLocationsRevealed()
        {
            // Starts from the current count, so lists already present, such as those from a loaded
            // save, are kept and only the missing maps get an empty list.
            for (int blocks = this.mapLocationsRevealed.Count; blocks < (int)PirateAdventureMap.Max; ++blocks)
            {
                this.mapLocationsRevealed.Add(new List<Point>());
            }
            // Clearing first keeps each of the three lists at exactly twelve entries even though
            // this method runs from both Initialise and LoadContent.
            this.mapStartScreenPosition.Clear();
            this.mapStartLocation.Clear();
            this.mapLocationScale.Clear();
            this.mapStartScreenPosition.Add(new Point(600, 200));
            this.mapStartLocation.Add(new Point(0, -1));
            this.mapLocationScale.Add(1.0f);
            this.mapStartScreenPosition.Add(new Point(650, 450));
            this.mapStartLocation.Add(new Point(0, 0));
            this.mapLocationScale.Add(2.0f);
            this.mapStartScreenPosition.Add(new Point(650, 450));
            this.mapStartLocation.Add(new Point(0, 0));
            this.mapLocationScale.Add(1.75f);
            this.mapStartScreenPosition.Add(new Point(650, 450));
            this.mapStartLocation.Add(new Point(0, 0));
            this.mapLocationScale.Add(2.0f);
            this.mapStartScreenPosition.Add(new Point(500, 550));
            this.mapStartLocation.Add(new Point(0, 1));
            this.mapLocationScale.Add(1.0f);
            this.mapStartScreenPosition.Add(new Point(575, 550));
            this.mapStartLocation.Add(new Point(0, 0));
            this.mapLocationScale.Add(1.5f);
            this.mapStartScreenPosition.Add(new Point(650, 575));
            this.mapStartLocation.Add(new Point(0, 1));
            this.mapLocationScale.Add(1.75f);
            this.mapStartScreenPosition.Add(new Point(550, 500));
            this.mapStartLocation.Add(new Point(0, 0));
            this.mapLocationScale.Add(2.0f);
            this.mapStartScreenPosition.Add(new Point(600, 500));
            this.mapStartLocation.Add(new Point(0, 0));
            this.mapLocationScale.Add(1.75f);
            this.mapStartScreenPosition.Add(new Point(725, 570));
            this.mapStartLocation.Add(new Point(0, 0));
            this.mapLocationScale.Add(1.5f);
            this.mapStartScreenPosition.Add(new Point(700, 525));
            this.mapStartLocation.Add(new Point(0, 0));
            this.mapLocationScale.Add(2.0f);
            this.mapStartScreenPosition.Add(new Point(600, 600));
            this.mapStartLocation.Add(new Point(0, 0));
            this.mapLocationScale.Add(1.25f);
        }

        void Initialise()
        {
            // Each Init call except the stats and map ones only appends, so Initialise must run
            // once per instance, or the ships, characters, combatants and battles would be
            // duplicated.
            TimeUntilPlayMusic = GetTimeUntilPlayMusic();
            background = string.Empty;
            this.InitShipList();
            this.InitCharacterList();
            this.InitEnemyList();
            // Battles must exist before the load constructor writes saved strengths into them by
            // index.
            this.InitBattles();
            this.InitPlayerStats();
            this.InitMapLocationsRevealed();
        }

        #endregion PaGameScreen

        #region GameScreen methods

        public override void LoadContent()
        {
            base.LoadContent();
            // A full-screen black texture drawn under every other layer, so any area the scene
            // background leaves uncovered shows black.
            Texture2D texture = TextureHelper.CreateTexture(GameBase.ptr.GraphicsDevice, 
                Resolution.Width, Resolution.Height, Color.Black);
            this.entityManagerUnderlayBackground.Add(EntityFactory.CreateSprite("background", texture));
            // Set before the jump, so code elsewhere that reads jumpToLocation sees a jump in
            // progress.
            this.jumpToLocation = true;
            // Runs the map setup again so a loaded save that has fewer revealed lists than there
            // are maps is padded before any scene reads them.
            this.InitMapLocationsRevealed();
            this.JumpToLocation();
        }

        void JumpToLocation()
        {
            // Clears the character, background and map cell before the location handler runs, so
            // the handler sets them fresh and no portrait or background from an earlier scene
            // remains.
            this.character = PirateAdventureCharacter.Max;
            this.background = string.Empty;
            this.mapCurrentLocation = Point.Zero;
            // Only the locations listed here are resumed. Any other value, including Max, runs no
            // handler and leaves the scene empty apart from the black underlay.
            switch (this.gameLocation)
            {
                case PirateAdventureLocation.PortCrownStart:
                    PortCrownStart(this, EventArgs.Empty);
                    break;
                case PirateAdventureLocation.PortCrownHarbourE:
                    PortCrownHarbourE(this, EventArgs.Empty);
                    break;
                case PirateAdventureLocation.PortCrownShipyard:
                    PortCrownShipyard(this, EventArgs.Empty);
                    break;
                case PirateAdventureLocation.PortCrownTavern:
                    PortCrownTavern(this, EventArgs.Empty);
                    break;
                case PirateAdventureLocation.PortCrownEnding:
                    // A save made at the ending resumes at the governess final-choice scene, not
                    // at a location's start.
                    PortCrownHillMansion9GovernessMissionCompletedFinalChoice(this, EventArgs.Empty);
                    break;
                case PirateAdventureLocation.OceanMap:
                    OceanMap(this, EventArgs.Empty);
                    break;
                case PirateAdventureLocation.PortScumm:
                    PortScummStart(this, EventArgs.Empty);
                    break;
                case PirateAdventureLocation.PortScummGamblingDen:
                    PortScummGamblingDen(this, EventArgs.Empty);
                    break;
                case PirateAdventureLocation.PortSpice:
                    PortSpiceStart(this, EventArgs.Empty);
                    break;
                case PirateAdventureLocation.PortSpiceTavern:
                    PortSpice12Tavern(this, EventArgs.Empty);
                    break;
                case PirateAdventureLocation.PortMossEasyLay:
                    PortMossEasyLayStart(this, EventArgs.Empty);
                    break;
                case PirateAdventureLocation.CannibalIsland:
                    CannibalIslandStart(this, EventArgs.Empty);
                    break;
                case PirateAdventureLocation.IsleOfTheAmazonians:
                    IsleOfTheAmazoniansStart(this, EventArgs.Empty);
                    break;
                case PirateAdventureLocation.SkullIsland:
                    SkullIslandStart(this, EventArgs.Empty);
                    break;
                case PirateAdventureLocation.ShipwreckReef:
                    ShipwreckReefStart(this, EventArgs.Empty);
                    break;
                case PirateAdventureLocation.MonsterIsland:
                    MonsterIslandStart(this, EventArgs.Empty);
                    break;
                case PirateAdventureLocation.PirateBay:
                    PirateBayStart(this, EventArgs.Empty);
                    break;
                case PirateAdventureLocation.DerelictShip:
                    DerelictShipStart(this, EventArgs.Empty);
                    break;
                case PirateAdventureLocation.CastawayIsland:
                    CastawayIslandStart(this, EventArgs.Empty);
                    break;
            }
        }

        public override void UnloadContent()
        {
            base.UnloadContent();
        }

        private void InitEnemyList()
        {
            // Each combatant is added in a fixed order with four tuning values and a flag, and
            // that order is its position in combatantDB.
            this.combatantDB.Add(new Combatant("PlayerCrew", 0.5f, 0.5f, 0.5f, 0.5f, true));
            this.combatantDB.Add(new Combatant("Bandit", 0.4f, 0.4f, 0.4f, 0.4f, true));
            this.combatantDB.Add(new Combatant("Pirate", 0.5f, 0.5f, 0.4f, 0.4f, true));
            this.combatantDB.Add(new Combatant("Blondbeard", 0.5f, 0.5f, 0.5f, 0.5f, true));
            this.combatantDB.Add(new Combatant("Cannibal", 0.4f, 0.4f, 0.5f, 0.3f, false));
            this.combatantDB.Add(new Combatant("Werewolf", 0.7f, 0.7f, 0.5f, 0.75f, false));
            this.combatantDB.Add(new Combatant("Zombie", 0.35f, 0.35f, 0.5f, 0.25f, true));
            this.combatantDB.Add(new Combatant("Vampire", 0.65f, 0.65f, 0.5f, 0.4f, false));
        }

        /// <summary>
        /// Scales a base strength by 1.75 and truncates toward zero. For example, 5 gives 8.75,
        /// stored as 8; 7 gives 12; 9 gives 15; 20 gives 35.
        /// </summary>
        private int EnemyBattleStrength(int strength)
        {
            return (int)((float)strength * 1.75f);
        }

        private void InitBattles()
        {
            // Each battle takes a description, an enemy type, a scaled strength and two handlers
            // on this screen. Some add a trailing false, and the others take the Battle
            // constructor's default for that last argument.
            this.battles.Add(new Battle("You find a group of bandits in a forest clearing. " +
                   "If you take them on, you will be doing Port Crown a service as well as winning some booty!",
                   CombatantType.Bandit, this.EnemyBattleStrength(5), new EventHandler(this.PortCrownBandits), new EventHandler(this.PortCrownForest4)));
            this.battles.Add(new Battle("Blondbeard and his men assume combat stances. You will have to fight them to the death!",
                CombatantType.Bandit, this.EnemyBattleStrength(20), new EventHandler(this.PortCrownHillPath3), new EventHandler(this.PortCrownHillPath2), false));
            this.battles.Add(new Battle("You come across the camp of a small band of outlaws in the forest. " +
                "If you can defeat them, you may acquire some booty...", CombatantType.Bandit, this.EnemyBattleStrength(10),
                new EventHandler(this.PortScummForest), new EventHandler(this.PortScummShops)));
            this.battles.Add(new Battle("You find a group of pirates guarding this part of the cave. " +
                "You must defeat them to pass.", CombatantType.Pirate, this.EnemyBattleStrength(12),
                new EventHandler(this.PirateBay02), new EventHandler(this.PirateBay12)));
            this.battles.Add(new Battle("There are a number of outlaws here, and they don't look friendly!",
                CombatantType.Pirate, this.EnemyBattleStrength(7), new EventHandler(this.PirateBay56), new EventHandler(this.PirateBay46)));
            this.battles.Add(new Battle("There are pirates here. By the look of their blades you know they will be tough adversaries.",
                CombatantType.Pirate, this.EnemyBattleStrength(15), new EventHandler(this.PirateBay70), new EventHandler(this.PirateBay60)));
            this.battles.Add(new Battle("There are a group of men here. They look as though they would as soon kill you as look at you.",
                CombatantType.Pirate, this.EnemyBattleStrength(7), new EventHandler(this.PirateBay74), new EventHandler(this.PirateBay73)));
            this.battles.Add(new Battle("What's that smell? A number of undead sailors lurch at you from the darkness. You must fight them!",
                CombatantType.Zombie, this.EnemyBattleStrength(10), new EventHandler(this.DerelictShip14), new EventHandler(this.DerelictShip24)));
            this.battles.Add(new Battle("Zombie crew inhabit this area of the ship. To pass you must first hack them to pieces!",
                CombatantType.Zombie, this.EnemyBattleStrength(10), new EventHandler(this.DerelictShip44), new EventHandler(this.DerelictShipStart)));
            this.battles.Add(new Battle("Undead zombies stand between you and this room. You must defeat them to pass this way.",
                CombatantType.Zombie, this.EnemyBattleStrength(7), new EventHandler(this.DerelictShip31), new EventHandler(this.DerelictShip30)));
            this.battles.Add(new Battle("The village is inhabited by a group of fierce looking cannibals. There's no way past other than to defeat them!",
                CombatantType.Cannibal, this.EnemyBattleStrength(7), new EventHandler(this.CannibalIslandVillage1), new EventHandler(this.CannibalIslandJungle10)));
            this.battles.Add(new Battle("Survivors from your battle in the village are gathered here. If you want to ascend the volcano you must finish them off!",
                CombatantType.Cannibal, this.EnemyBattleStrength(7), new EventHandler(this.CannibalIslandMountain1), new EventHandler(this.CannibalIslandQuicksand4)));
            this.battles.Add(new Battle("There are a number of tribesmen living in this location. You must defeat them to get past!",
                CombatantType.Cannibal, this.EnemyBattleStrength(7), new EventHandler(this.MonsterIsland12Jungle), new EventHandler(this.MonsterIsland22Jungle)));
            this.battles.Add(new Battle("A group of cannibals stand between you and the way past. You must fight them to proceed.",
                CombatantType.Cannibal, this.EnemyBattleStrength(7), new EventHandler(this.MonsterIsland42Jungle), new EventHandler(this.MonsterIsland43Jungle)));
            this.battles.Add(new Battle("There are a number of zombies guarding this part of the ship. To get past you must put them to the sword!",
                CombatantType.Zombie, this.EnemyBattleStrength(8), new EventHandler(this.ShipwreckReef11Warship), new EventHandler(this.ShipwreckReef01Warship)));
            this.battles.Add(new Battle("Undead sailors have made a home here. You must evict them from their home to get by!",
                CombatantType.Zombie, this.EnemyBattleStrength(12), new EventHandler(this.ShipwreckReef21PirateShip), new EventHandler(this.ShipwreckReef22PirateShip)));
            this.battles.Add(new Battle("Zombies occupy this part of the wreck. You must battle them to go beyond!",
                CombatantType.Zombie, this.EnemyBattleStrength(5), new EventHandler(this.ShipwreckReef42SpanishGalleon), new EventHandler(this.ShipwreckReef32SpanishGalleon)));
            this.battles.Add(new Battle("A group of werewolves occupy this area. You must kill them all to get past!", CombatantType.Werewolf,
              this.EnemyBattleStrength(8), new EventHandler(this.SkullIsland02Woodland), new EventHandler(this.SkullIsland12Woodland)));
            this.battles.Add(new Battle("Undead sailors stagger towards you, with deathly intent in their dull eyes.",
                CombatantType.Zombie, this.EnemyBattleStrength(9), new EventHandler(this.SkullIsland43BeachWreckage), new EventHandler(this.SkullIsland44Beach)));
            this.battles.Add(new Battle("A nest of vampires await you. You must use your wooden stakes to dispose of them!",
                CombatantType.Vampire, this.EnemyBattleStrength(12), new EventHandler(this.SkullIsland30SecondFloor), 
                new EventHandler(this.SkullIsland20SecondFloor), false));
        }

        /// <summary>
        /// One texture name per PirateAdventureCharacter value, so the list can be indexed by it.
        /// </summary>
        private void InitCharacterList()
        {
            // Every entry starts as the same texture name, one per character value.
            for (int index = 0; index < (int)PirateAdventureCharacter.Max; ++index)
            {
                this.characters.Add("test_character");
            }
        }

        private void InitShipList()
        {
            // The last argument is 100 times a multiplier, for example 100.0 * 9.0 = 900 for the
            // Sloop and 3000 for the Capital Ship. The double product is cast to int, so whole
            // multipliers give exact values.
            this.ships.Add(new Ship("Sloop", "Sloop", "TempShip", "TempOceanShip", PirateAdventureShipType.Sloop, 100, 20, 40, 20, (int)(100.0 * 9.0)));
            this.ships.Add(new Ship("Merchantman", "Merchantman", "TempShip", "TempOceanShip", PirateAdventureShipType.Merchantman, 100, 20, 40, 20, (int)(100.0 * 8.0)));
            this.ships.Add(new Ship("Brigantine", "Brigantine", "TempShip", "TempOceanShip", PirateAdventureShipType.Brigantine, 100, 20, 45, 20, (int)(100.0 * 11.0)));
            this.ships.Add(new Ship("Schooner", "Schooner", "TempShip", "TempOceanShip", PirateAdventureShipType.Schooner, 100, 20, 50, 20, (int)(100.0 * 12.0)));
            this.ships.Add(new Ship("Frigate", "Frigate", "TempShip", "TempOceanShip", PirateAdventureShipType.Frigate, 100, 20, 60, 20, (int)(100.0 * 16.0)));
            this.ships.Add(new Ship("Galleon", "Galleon", "TempShip", "TempOceanShip", PirateAdventureShipType.Galleon, 100, 20, 80, 20, (int)(100.0 * 20.0)));
            this.ships.Add(new Ship("CapitalShip", "Capital Ship", "TempShip", "TempOceanShip", PirateAdventureShipType.CapitalShip, 100, 20, 100, 20, (int)(100.0 * 30.0)));
        }

        /// <summary>
        /// Keeps actions free of duplicates, so adding an action already present has no effect and
        /// the list behaves as a set of flags. Each check scans the whole list.
        /// </summary>
        public void AddAction(PirateAdventureAction action)
        {
            if (!this.actions.Contains(action))
            {
                this.actions.Add(action);
            }
        }

        /// <summary>
        /// Removing an action that is not present does nothing.
        /// </summary>
        private void RemoveAction(PirateAdventureAction action)
        {
            if (this.actions.Contains(action))
            {
                this.actions.Remove(action);
            }
        }

        private void AddMapButton()
        {
            // Builds the button only once, and later calls leave the existing entities in place.
            if (this.entityManagerMap.Count == 0)
            {
                Buttons button = Buttons.RightShoulder;
                Keys key = Keys.M;
                // Anchored 500 pixels in from the right edge and 30 below the top safe-area
                // offset, so its place changes with the resolution.
                Vector2 uiPosition = new Vector2(Resolution.Width - 500, Resolution.SafeAreaYOffset + 30);
                string text = "Map";
                // The leading spaces shift the label right within the button.
                text = "       " + text;
                Texture2D parchment = GameBase.ptr.TextureManager.Get("textures/ui/parchment_short");
                Entity entity = EntityFactory.CreateSprite(string.Empty, Temp.Vector2(uiPosition.X - 10, uiPosition.Y - 10));
                entity.Add(new Texture2DComponent(entity, parchment, Temp.Vector2(6, 7)));
                entity.Alpha = 0f;
                // The parchment starts invisible and fades up to the shared background alpha over
                // textFadeTime.
                entity.Fade(textFadeTime, UIHelper.PirateBackgroundAlpha, InterpolateComponentOnFinish.Max);
                this.entityManagerMap.Add(entity);
                // Both the right shoulder button and the M key trigger ShowMap.
                entity = EntityFactory.CreateHighlightableUIButton("Choice", GameBase.ptr.ButtonToTextureName(button),
                    Temp.Vector2(uiPosition.X - 4, uiPosition.Y - 6), text, button, key,
                    new EventHandler(this.ShowMap), false, FontType.UiLarge, Temp.Vector2(-2, -2));
                entity.UiState = UiState.UpActive;
                entity.FadeIn(textFadeTime);
                this.entityManagerMap.Add(entity);
            }
        }

        public void ShowMap(object sender, EventArgs args)
        {
            // Opens nothing while no map is set.
            if (this.map != PirateAdventureMap.Max)
            {
                // Indexed by the map value, so the names must stay in PirateAdventureMap order.
                // The last entry matches Max, so the array's length equals the number of map
                // values.
                string[] maps =
                {
                    "Port Crown",
                    "Port Scumm",
                    "Port Spice",
                    "Port Moss EasyLay",
                    "Cannibal Island",
                    "Isle of the Amazonians",
                    "Skull Island",
                    "Shipwreck Reef",
                    "Monster Island",
                    "Pirate Bay",
                    "Derelict Ship",
                    "Castaway Island",
                    "Max"
                };
                // Passes the enum name and a title made from the display name and the current
                // description. For Port Crown with the description "Harbour", the title is "Port
                // Crown, Harbour".
                GameBase.ptr.AddScreen(new PaGameScreenMap(this.map.ToString(),
                    maps[(int)this.map] + ", " + this.mapLocationDescription, this));
            }
        }

        private void AddInventoryButton()
        {
            if (this.entityManagerInventory.Count == 0)
            {
                Buttons button = Buttons.LeftShoulder;
                Keys key = Keys.I;
                // Anchored at the top-left safe area, mirroring the map button on the right.
                Vector2 uiPosition = new Vector2(Resolution.SafeAreaXOffset, Resolution.SafeAreaYOffset + 30);
                string text = "Inventory/Quests";
                text = "       " + text;
                Texture2D parchment = GameBase.ptr.TextureManager.Get("textures/ui/parchment_medium");
                Entity entity = EntityFactory.CreateSprite(string.Empty, Temp.Vector2(uiPosition.X - 10, uiPosition.Y - 10));
                entity.Add(new Texture2DComponent(entity, parchment, Temp.Vector2(6, 7)));
                entity.Alpha = 0f;
                entity.Fade(textFadeTime, UIHelper.PirateBackgroundAlpha, InterpolateComponentOnFinish.Max);
                this.entityManagerInventory.Add(entity);
                entity = EntityFactory.CreateHighlightableUIButton("Choice", GameBase.ptr.ButtonToTextureName(button), Temp.Vector2(uiPosition.X - 4, uiPosition.Y - 6), text, button, key,
                    new EventHandler(this.ShowInventory), false, FontType.UiLarge, Temp.Vector2(-2, -2));
                entity.UiState = UiState.UpActive;
                entity.FadeIn(textFadeTime);
                this.entityManagerInventory.Add(entity);
            }
        }

        private void AddSaveButton()
        {
            // The button appears only when storage reports saving is possible and the purchase
            // check returns false for the active player. Otherwise nothing is built and the
            // manager stays empty.
            if (GameBase.ptr.Storage.CanSave() && !Purchase.CanPlayerBuyGame(GameBase.ptr.InputState.ActivePlayerIndex()))
            {
                if (this.entityManagerSavegameText.Count == 0)
                {
                    Vector2 uiPosition = new Vector2(Resolution.WidthHalf - 200, Resolution.SafeAreaYOffset + 30);
                    Texture2D parchment = GameBase.ptr.TextureManager.Get("textures/ui/parchment_short");
                    Entity entity = EntityFactory.CreateSprite(string.Empty, Temp.Vector2(uiPosition.X - 10, uiPosition.Y - 10));
                    entity.Add(new Texture2DComponent(entity, parchment, Temp.Vector2(6, 5)));
                    entity.Alpha = 0f;
                    entity.Fade(textFadeTime, UIHelper.PirateBackgroundAlpha, InterpolateComponentOnFinish.Max);
                    this.entityManagerSavegameText.Add(entity);
                    // Shown with the Back button's image, and no handler is passed to it here.
                    entity = EntityFactory.CreateHighlightableUIButton("Save", GameBase.ptr.ButtonToTextureName(Buttons.Back),
                        uiPosition, "       Save", FontType.UiLarge, Temp.Vector2(0, -8));
                    entity.UiState = UiState.UpActive;
                    entity.FadeIn();
                    this.entityManagerSavegameText.Add(entity);
                }
            }
        }

        public void ShowInventory(object sender, EventArgs args)
        {
            GameBase.ptr.AddScreen(new PaGameScreenInventory(this));
        }

        private void UpdateCharacter()
        {
            // While no character is set, any portrait and its dimming layer are removed.
            if (PirateAdventureCharacter.Max == this.character)
            {
                if (this.entityManagerCharacter.Count != 0)
                {
                    this.entityManagerCharacter.Clear();
                }
            }
            else if (this.entityManagerCharacter.Count == 0)
            {
                string name = "textures/characters/" + this.character.ToString();
                // The requested size uses integer division, so 1425 / 6 gives 237 wide by 480
                // high, and Color.Red is passed along with it.
                Texture2D characterTexture = GameBase.ptr.TextureManager.Get(name, Temp.Point(1425 / 6, 480), Color.Red);
                // If no texture comes back, nothing is added and the layer stays empty, so the
                // next call tries again.
                if (characterTexture != null)
                {
                    // A full-screen sprite tinted black at half alpha dims the scene behind the
                    // portrait.
                    Texture2D fade = GameBase.ptr.TextureManager.Get("textures/ui/empty_screen_texture");
                    Entity entity = EntityFactory.CreateSprite(string.Empty, fade);
                    entity.Color = Color.Black;
                    entity.Alpha = 0.5f;
                    this.entityManagerCharacter.Add(entity);
                    // Places the portrait flush with the bottom edge and 20 pixels inside the
                    // right safe area. For example, on a 1280-wide screen with a 64-pixel offset
                    // and a 237-wide texture, x is 1280 - (64 + 20 + 237) = 959.
                    Vector2 buttonPostion = Temp.Vector2(Resolution.Width - (Resolution.SafeAreaXOffset + 20 + characterTexture.Width), Resolution.Height - characterTexture.Height);
                    entity = EntityFactory.CreateSprite("character", characterTexture, buttonPostion, Vector2.Zero);
                    entity.FadeInFromRight();
                    this.entityManagerCharacter.Add(entity);
                }
            }
        }

        private int GetRandomGoldReward()
        {
            // Draws between the 100 and 200 limits, and whether 200 itself can be drawn depends on
            // GetInt.
            return GameBase.ptr.Rand.GetInt(MinRandomGoldReward, MaxRandomGoldReward);
        }

        private int GetTimeUntilPlayMusic()
        {
            // Adds 15 to a random draw bounded by 45 and multiplies by 1000. For example, a draw
            // of 10 gives 25000.
            return (15 + GameBase.ptr.Rand.GetInt(45)) * 1000;
        }

       
        #endregion GameScreen methods
    }
}
