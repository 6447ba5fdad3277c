/*
 * Shows a popup inventory over the game. On construction it reads the parent game screen's action
 * list and player stats, builds one long string listing held items followed by active quests, and
 * shows that string as a text entity on a parchment backdrop with a Back button. When the string
 * has at least LinesPerPage line breaks, a Next Page button is added and the text is shown one
 * page at a time; textStartIndex and textEndIndex mark the visible slice. Every entity lives in
 * one EntityManager, which Update, Draw and HandleInput forward to, and setting deleteMe closes
 * the screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using _Core;

namespace _Game{
    class PaGameScreenInventory : GameScreen {
        /// <summary>
        /// Number of line breaks shown per page. It is also the count CreateNextPageButton needs to
        /// find before paging is switched on.
        /// </summary>
        private const int LinesPerPage = 15;
        private EntityManager entityManager = new EntityManager();
        private Entity         entityText;
        private Entity         entityPage;
        private PaGameScreen   gameScreen;
        private List<PirateAdventureAction> actions;
        /// <summary>
        /// The full inventory and quest text. It is composed once in the constructor and never
        /// rebuilt, so the screen does not reflect changes made while it is open.
        /// </summary>
        private string   text;
        /// <summary>
        /// Offset of the first character of the visible page within text.
        /// </summary>
        private int      textStartIndex;
        /// <summary>
        /// Exclusive end offset of the visible page. It is either the index of the newline that
        /// ends the page's last line or text.Length. It starts at 0, so the first scan begins
        /// searching at index 1.
        /// </summary>
        private int      textEndIndex;
        private int      pageNum;
        /// <summary>
        /// Mirror pieces found, from 0 to 7. Both text builders read it, so it must be counted
        /// before text is composed.
        /// </summary>
        private int      mirrorPieces;

        public PaGameScreenInventory(PaGameScreen _gameScreen) {
            gameScreen        = _gameScreen;
            actions    = gameScreen.actions;
            // Each of the seven mirror-piece flags adds one. This has to run before the text is
            // built further down.
            mirrorPieces += actions.Contains(PirateAdventureAction.FoundMirrorPieceShipwreckReef)       ? 1 : 0;
            mirrorPieces += actions.Contains(PirateAdventureAction.FoundMirrorPieceCannibalIsland)      ? 1 : 0;
            mirrorPieces += actions.Contains(PirateAdventureAction.FoundMirrorPieceIsleOfTheAmazonians) ? 1 : 0;
            mirrorPieces += actions.Contains(PirateAdventureAction.FoundMirrorPieceCastawayIsland)      ? 1 : 0;
            mirrorPieces += actions.Contains(PirateAdventureAction.FoundMirrorPiecePortSpice)           ? 1 : 0;
            mirrorPieces += actions.Contains(PirateAdventureAction.FoundMirrorPieceMonsterIsland)       ? 1 : 0;
            mirrorPieces += actions.Contains(PirateAdventureAction.FoundMirrorPieceDerelictShip)        ? 1 : 0;

            Texture2D texture = GameBase.ptr.TextureManager.Get( "textures/ui/parchment_big" );
            Entity entity = EntityFactory.CreateSprite( "background_overlay", texture );
            entity.FadeIn();
            entityManager.Add( entity );

            // Inventory comes first. The quest block starts with its own blank lines, so no
            // separator is needed between the two.
            text = GetInventoryText() +  GetMissionText();
            entityText = EntityFactory.CreateText(
                "",
                FontType.DefaultSmall, Temp.Vector2( Resolution.SafeAreaXOffset + 50, Resolution.SafeAreaYOffset + 70) ,
                text, Color.Black );
            entityText.FadeIn();
            // Slides the text 50 units to the right of where it was created.
            entityText.MoveToTrivial( 500, new Vector2( entityText.Position.X + 50, entityText.Position.Y ) );
            entityManager.Add( entityText );
            Buttons button = Buttons.LeftShoulder;
            Keys    key    = Keys.I;
            entity = EntityFactory.CreateHighlightableUIButton( 
                "Inventory", GameBase.ptr.ButtonToTextureName(button),
                new Vector2( Resolution.SafeAreaXOffset - 4, Resolution.SafeAreaYOffset + 24),
                "       Back",
                button, key, BackToGame, true, FontType.DefaultSmall, Temp.Vector2(0, -3) );
            entity.UiState = UiState.Popup;
            entity.FadeIn();
            entityManager.Add( entity );

            // Paging is only set up when the text has at least 15 line breaks. Otherwise
            // entityText keeps the whole string, UpdateText is never called, and entityPage stays
            // null.
            if ( CreateNextPageButton() ) {
                // Shows the first page. With textStartIndex and textEndIndex both 0,
                // UpdateTextIndices scans forward over up to 15 newlines starting from index 1.
                UpdateText();
                button = Buttons.A;
                key    = Keys.A;
                entityPage = EntityFactory.CreateHighlightableUIButton( 
                    "",
                    GameBase.ptr.ButtonToTextureName(button),
                    new Vector2( Resolution.WidthHalf, Resolution.Height - Resolution.SafeAreaYOffset - 30 ),
                    GetPageNumText(),
                    button, key, NextPage, true, FontType.DefaultSmall, Temp.Vector2(0, -3) );
                entityPage.UiState = UiState.Popup;
                entityPage.FadeIn();
                entityManager.Add( entityPage );
            }
        }

        /// <summary>
        /// Returns a fixed label. It is used when the page button is created and again after each
        /// page turn.
        /// </summary>
        private string GetPageNumText() {
            return "       Next Page";
        }

        /// <summary>
        /// Counts the four mortis flower flags, giving 0 to 4. GetInventoryText uses the count to
        /// choose the singular or plural wording.
        /// </summary>
        private int NumMortisFlowers() {
            int num = 0;
            num += actions.Contains(PirateAdventureAction.FoundMortisFlower1) ? 1 : 0;
            num += actions.Contains(PirateAdventureAction.FoundMortisFlower2) ? 1 : 0;
            num += actions.Contains(PirateAdventureAction.FoundMortisFlower3) ? 1 : 0;
            num += actions.Contains(PirateAdventureAction.FoundMortisFlower4) ? 1 : 0;
            return num;
        }

        /// <summary>
        /// Builds the quest list. The first if/else chain always adds exactly one main-quest line,
        /// chosen by progress: the governess mission has not started, then no ship is owned, then
        /// all mirror pieces are found, otherwise keep collecting. After that, each side-quest flag
        /// adds its own line independently, in fixed order.
        /// </summary>
        private string GetMissionText() {
            string text = "";
            if ( !actions.Contains(PirateAdventureAction.PortCrownGovernessMissionInProgress) ) {
                text += "- Speak to someone at the mansion overlooking Port Crown\n";
            }
            else if ( !gameScreen.HaveAShip() ) {
                text += "- Buy a ship and crew at the shipyard in Port Crown\n";
            }
            else if ( mirrorPieces>6 ) {
                text += "- Return to the governess in Port Crown for your reward!\n";
            }
            else {
                text += "- Recover the 7 pieces of the magical mirror\n";
            }
            if ( actions.Contains(PirateAdventureAction.PortCrownPocketWatchMissionInProgress) ) {
                text += "- An officer at Port Crown harbor had a timepiece stolen from the forest\n";
            }
            if ( actions.Contains(PirateAdventureAction.PortCrownChampagneMissionInProgress) ) {
                text += "- The governor of Port Crown will reward you for returning his champagne\n";
            }
            if ( actions.Contains(PirateAdventureAction.PortScummBottleOfWineMissionInProgress) ) {
                text += "- A Captain in the tavern in Port Scumm will reward you for bringing him fine wine\n";
            }
            if ( actions.Contains(PirateAdventureAction.MonsterIslandGivePearlToMermaidMissionInProgress) ) {
                text += "- A mermaid in Monster Island wants a treasure of the deep\n";
            }
            if ( actions.Contains(PirateAdventureAction.PortScummMuggedMissionInProgress) ) {
                text += "- A sailor tells you to meet a friend in the harbor of Port Scumm to earn some money\n";
            }
            if ( actions.Contains(PirateAdventureAction.PortCrownLovesickSailorMissionInProgress) ) {
                text += "- A sailor in Port Crown has asked you to deliver a lock of hair to an Amazonian girl\n";
            }
            if ( actions.Contains(PirateAdventureAction.IsleOfTheAmazoniansGainEntryToIslandMissionInProgress) ) {
                text += "- You must offer an appropriate gift to gain entry to the Isle of the Amazonians\n";
            }
            if ( actions.Contains(PirateAdventureAction.PortSpiceCreateVoodooCharmMissionInProgress) ) {
                text += "- A herbalist in Port Spice will make voodoo charms if you can find 4 mortis flowers\n";
            }
            if ( actions.Contains(PirateAdventureAction.PortSpiceFindVampireFangMissionInProgress) ) {
                text += "- An alchemist in the black market in Port Spice wants a vampire fang\n";
            }
            // This hint depends on the visited flag rather than an in-progress flag, so it stays
            // listed once that flag is set.
            if ( actions.Contains(PirateAdventureAction.MonsterIslandVisitedBefore) ) {
                text += "- You need a frigate class ship or larger to visit monster island\n";
            }
            if ( actions.Contains(PirateAdventureAction.PortCrownLostMapOfFortMissionInProgress) ) {
                text += "- An officer at the fort in Port Crown wants you to find a map of the fort\n";
            }
            if ( actions.Contains(PirateAdventureAction.PortSpiceLostMapOfFortMissionInProgress) ) {
                text += "- A mysterious spy in Port Spice wants you to find a map of the fort at Port Crown\n";
            }
            if ( actions.Contains(PirateAdventureAction.IsleOfTheAmazoniansDialsMissionInProgress) ) {
                text += "- You need five numbers to open the Amazonian temple statue\n";
            }
            if ( actions.Contains(PirateAdventureAction.IsleOfTheAmazoniansAmazon1MissionInProgress) ) {
                text += "- An Amazonian girl wants you to fetch her a Spanish helmet\n";
            }
            if ( actions.Contains(PirateAdventureAction.IsleOfTheAmazoniansAmazon2MissionInProgress) ) {
                text += "- An Amazonian girl wants you to fetch her a pair of shoes\n";
            }
            if ( actions.Contains(PirateAdventureAction.IsleOfTheAmazoniansAmazon3MissionInProgress) ) {
                text += "- An Amazonian girl wants you to fetch her a new handbag\n";
            }
            if ( actions.Contains(PirateAdventureAction.IsleOfTheAmazoniansAmazon4MissionInProgress) ) {
                text += "- An Amazonian girl wants you to fetch her an expensive bracelet\n";
            }
            if ( actions.Contains(PirateAdventureAction.IsleOfTheAmazoniansAmazon5MissionInProgress) ) {
                text += "- An Amazonian girl wants you to fetch her a means of brushing her lustrous hair\n";
            }
            if ( actions.Contains(PirateAdventureAction.PortSpiceFreeNunMissionInProgress) ) {
                text += "- A pretty nun in Port Spice wants you to fetch her a fabled silver chalice\n";
            }
            if ( String.IsNullOrEmpty(text) ) {
                return "\nYou have no quests";
            }
            // The leading blank lines separate the quest block from the inventory block it is
            // appended to.
            return "\n\nYou have the following quests...\n\n" + text;
        }

        /// <summary>
        /// Builds the held-items list. Gold appears only when positive, and ship and crew only when
        /// a ship is owned. Most items appear when their Found flag is set and their matching Hide
        /// flag is absent, so a used-up item drops from the list while its Found flag stays set.
        /// </summary>
        private string GetInventoryText() {
            string text = "";
            // playerStats[0] is printed as the gold amount.
            if ( gameScreen.playerStats[0]>0 ) {
                text += "- " +  gameScreen.playerStats[0] + " gold.\n";
            }
            if ( gameScreen.HaveAShip() ) {
                // playerStats[2] is used as an index into gameScreen.ships to get the owned ship's
                // description, and playerStats[1] is printed as the crew count.
                text += "- A " + gameScreen.ships[gameScreen.playerStats[2]].description + " class ship\n";
                text +=  "- " + gameScreen.playerStats[1] + " crew\n";
            }            
            // A count line for the mirror. Each piece also gets its own line further down.
            if ( mirrorPieces>0 ) {
                text += "- " + mirrorPieces + " out of the 7 pieces of the magical mirror\n";
            }
            // Counts the five temple combination flags. A count of 5 gives the "all" line, 1 to 4
            // gives "n of the 5" (for example, 3 gives "3 of the 5 combinations..."), and 0 adds
            // nothing.
            int numFound = 0;
            numFound += actions.Contains(PirateAdventureAction.FoundAmazonIslandCombination1) ? 1 : 0;
            numFound += actions.Contains(PirateAdventureAction.FoundAmazonIslandCombination2) ? 1 : 0;
            numFound += actions.Contains(PirateAdventureAction.FoundAmazonIslandCombination3) ? 1 : 0;
            numFound += actions.Contains(PirateAdventureAction.FoundAmazonIslandCombination4) ? 1 : 0;
            numFound += actions.Contains(PirateAdventureAction.FoundAmazonIslandCombination5) ? 1 : 0;
            if ( 5==numFound ) {
                text += "- All of the combination required to unlock the Amazonian temple statue!\n";
            }
            else if ( numFound>0 ) {
                text += "- " + numFound + " of the 5 combinations required to unlock the Amazonian temple statue\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundPocketWatch) ) {
                text += "- An expensive pocket watch\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundDivingSuit) ) {
                text += "- A diving suit. Way ahead of its time!\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundLockpick) ) {
                text += "- An acme lockpick. The \"master of lockpicks\".\n";
            }
            // Found-but-not-Hidden pattern: the spade stays listed only until its Hide flag is
            // added.
            if ( actions.Contains(PirateAdventureAction.FoundSpade) && !actions.Contains(PirateAdventureAction.HideFoundSpade) ) {
                text += "- A rusty spade. Used for, you know, digging\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundCrowbar) ) {
                text += "- An Iron crowbar, primary melee weapon in many a better game\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundGiantPearl) ) {
                text += "- A giant glittering pearl, as big as a bowling ball\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundBananas) ) {
                text += "- A bunch of nutritious bananas\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundAxe) && !actions.Contains(PirateAdventureAction.HideFoundAxe) ) {
                text += "- An ax. Used for, you know, chopping\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundGunpowderBarrel) ) {
                text += "- A barrel of gunpowder. For blowing things up. Yes!\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundPirateBayChestKey) && !actions.Contains(PirateAdventureAction.HideFoundPirateBayChestKey) ) {
                text += "- An rusting iron key\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundLantern) && !actions.Contains(PirateAdventureAction.HideFoundLantern) ) {
                text += "- A lantern, used for illuminating dark places\n";
            }
            // The note's wording changes once PirateBayDiscovered is set. Before that, the note is
            // described as unreadable.
            if ( actions.Contains(PirateAdventureAction.FoundNoteForPirateBay) ) {
                if ( actions.Contains(PirateAdventureAction.PirateBayDiscovered) ) {
                    text += "- A note containing handwriting. It shows the map location of a hidden bay\n";
                }
                else {
                    text += "- A note containing handwriting. You can't read it as it seems to be written in reverse\n";
                }
            }
            if ( actions.Contains(PirateAdventureAction.FoundBottleOfWine) && !actions.Contains(PirateAdventureAction.HideFoundBottleOfWine) ) {
                text += "- A bottle of fine wine. It has a fruity aroma with just a hint of cinnamon\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundPerfume) && !actions.Contains(PirateAdventureAction.HideFoundPerfume) ) {
                text += "- A bottle of expensive perfume\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundWomansHat) && !actions.Contains(PirateAdventureAction.HideFoundWomansHat) ) {
                text += "- A hat for a lady. Frankly, it looks ridiculous\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundBottleOfChampagne) && !actions.Contains(PirateAdventureAction.HideFoundBottleOfChampagne) ) {
                text += "- A bottle of expensive champagne. Much too good for the likes of you!\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundMapThroughQuicksand) && !actions.Contains(PirateAdventureAction.HideFoundMapThroughQuicksand) ) {
                text += "- A map showing a route through the quicksand at Cannibal Island\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundPendantLockOfHair) && !actions.Contains(PirateAdventureAction.HideFoundPendantLockOfHair) ) {
                text += "- A small pendant containing a lock of fine hair\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundDressOfManyColours) ) {
                text += "- A glorious dress of many colors. Unfortunately it's not in your size\n";
            }
            // A count of 1 gives "A single mortis flower", 2 to 4 gives "n mortis flowers" (for
            // example, "3 mortis flowers"), and 0 adds nothing.
            int num = NumMortisFlowers();
            if ( 0!=num ) {
                if ( 1==num ) {
                    text += "- A single mortis flower\n"; 
                }
                else {
                    text += "- " + num + " mortis flowers\n";
                }
            }
            if ( actions.Contains(PirateAdventureAction.FoundVampireFang) && !actions.Contains(PirateAdventureAction.HideFoundVampireFang) ) {
                text += "- A vampire fang\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundTreasureMapCastawayIsland) && !actions.Contains(PirateAdventureAction.HideFoundTreasureMapCastawayIsland) ) {
                text += "- A note which reads : \"from oasis go north, north, north, east\"\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundSkullIslandTowerKey) && !actions.Contains(PirateAdventureAction.HideFoundSkullIslandTowerKey) ) {
                text += "- A strange black key\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundStakes) && !actions.Contains(PirateAdventureAction.HideFoundStakes) ) {
                text += "- A box of wooden stakes\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundVoodooCharms) && !actions.Contains(PirateAdventureAction.HideFoundVoodooCharms) ) {
                text += "- A box of voodoo charms, useful for warding off evil spirits\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundMapOfPortCrownFort) && !actions.Contains(PirateAdventureAction.HideFoundMapOfPortCrownFort) ) {
                text += "- A map of the fort at Port Crown. If it fell into the wrong hands...\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundSilverChalice) && !actions.Contains(PirateAdventureAction.HideFoundSilverChalice) ) {
                text += "- A silver chalice, worth its weight in... silver.\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundConquistadorsHelmet) && !actions.Contains(PirateAdventureAction.HideFoundConquistadorsHelmet) ) {
                text += "- An old fashioned Spanish conquistador helmet. The Spaniards had big heads!\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundFineShoes) && !actions.Contains(PirateAdventureAction.HideFoundFineShoes) ) {
                text += "- A pair of red shoes fit for a lady. Unfortunately they are not in your size.\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundSnakeskinBag) && !actions.Contains(PirateAdventureAction.HideFoundSnakeskinBag) ) {
                text += "- A lovely snakeskin bag. You fear it may not be genuine...\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundGoldenBracelet) && !actions.Contains(PirateAdventureAction.HideFoundGoldenBracelet) ) {
                text += "- A golden bracelet, fit for a lady\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundSilverHairbrush) && !actions.Contains(PirateAdventureAction.HideFoundSilverHairbrush) ) {
                text += "- A silver hairbush, for combing the lustrous hair of a lady\n";
            }
            // One line per piece, telling where it was found. These lines come in addition to the
            // count line above.
            if ( actions.Contains(PirateAdventureAction.FoundMirrorPieceShipwreckReef) ) {
                text += "- A piece of the magical mirror you found at Shipwreck Reef\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundMirrorPieceCannibalIsland) ) {
                text += "- A piece of the magical mirror you found at Cannibal Island\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundMirrorPieceIsleOfTheAmazonians) ) {
                text += "- A piece of the magical mirror you found at the Isle of the Amazonians\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundMirrorPieceCastawayIsland) ) {
                text += "- A piece of the magical mirror you found at Castaway Island\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundMirrorPiecePortSpice) ) {
                text += "- A piece of the magical mirror you found at Port Spice\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundMirrorPieceMonsterIsland) ) {
                text += "- A piece of the magical mirror you found at Monster Island\n";
            }
            if ( actions.Contains(PirateAdventureAction.FoundMirrorPieceDerelictShip) ) {
                text += "- A piece of the magical mirror you found at the Derelict Ship\n";
            }

            // An empty list still returns the header and "Nothing." with trailing blank lines, so
            // the quest block appended after it stays spaced apart.
            if ( String.IsNullOrEmpty(text) ) {
                return "You have the following...\n\nNothing.\n\n";
            }
            return "You have the following...\n\n" + text;
        }

        public override void LoadContent() {
            base.LoadContent();
        }

        /// <summary>
        /// Only sets deleteMe. It is the Back button's callback and is also called from HandleInput
        /// when B is pressed.
        /// </summary>
        private void BackToGame( object sender, EventArgs e ) {
            deleteMe = true;
        }

        /// <summary>
        /// The next page starts one character past textEndIndex, which skips the newline that ended
        /// the previous page. For example, if the last page ended at the newline at index 400, the
        /// next page starts at 401.
        /// </summary>
        private void NextPage( object sender, EventArgs e ) {
            textStartIndex = textEndIndex+1;
            // Past the end, paging wraps to the first page. This happens after the last page
            // because textEndIndex was text.Length, so the new start is Length+1. textEndIndex is
            // set to 1, so the following scan searches from index 2.
            if ( textStartIndex>=text.Length ) {
                textStartIndex = 0;
                textEndIndex = 1;
            }
            UpdateText();
            entityPage.SetText( GetPageNumText() );
        }

        /// <summary>
        /// Counts line breaks, searching from index 1 onward. It returns true as soon as the 15th
        /// is found, and false if IndexOf runs out first. For example, a text with 14 line breaks
        /// returns false and is shown on one page.
        /// </summary>
        private bool CreateNextPageButton() {
            int num = 0;
            int pos = 0;
            do {
                pos = text.IndexOf('\n' , pos+1);
                if ( -1==pos ) {
                    return false;
                }
                ++num;
            } while ( num<LinesPerPage );
            return true;
        }

        public override void Update(GameTime gameTime) {
            base.Update( gameTime );
            entityManager.Update( gameTime );
        }

        public override void Draw(SpriteBatch spriteBatch) {
            base.Draw( spriteBatch );
            entityManager.Draw( spriteBatch );
        }

        /// <summary>
        /// Moves textEndIndex forward over up to LinesPerPage newlines, starting from its current
        /// value. It relies on textEndIndex still holding the previous page's end, or the reset
        /// value. If the string runs out, textEndIndex is clamped to text.Length so the Substring
        /// in UpdateText ends at the string's end.
        /// </summary>
        private void UpdateTextIndices() {
            for ( int i=0; i<LinesPerPage; ++i ) {
                textEndIndex = text.IndexOf( '\n', textEndIndex + 1 );
                if ( -1==textEndIndex ) {
                    textEndIndex = text.Length;
                    break;
                }
            }
        }

        /// <summary>
        /// The loop runs once per newline found plus one final failed search, so num is the number
        /// of newlines plus one. The result is LinesPerPage divided by that in integer division.
        /// </summary>
        private int NumPages() {
            int num = 0;
            int pos = 0;
            do {
                pos = text.IndexOf('\n' , pos+1);
                ++num;
            } while ( -1!=pos );
            return LinesPerPage/num;
        }

        /// <summary>
        /// Indices must be advanced before slicing. The length textEndIndex - textStartIndex leaves
        /// out the newline at textEndIndex, so a page does not end with an empty line.
        /// </summary>
        private void UpdateText() {
            UpdateTextIndices();
            entityText.SetText( text.Substring( textStartIndex, textEndIndex-textStartIndex ) );
        }

        /// <summary>
        /// B closes the screen directly. The input is still passed on to the entity manager, whose
        /// result is returned.
        /// </summary>
        public override bool HandleInput(InputState input) {
            if ( input.IsNewButtonPress(Buttons.B) ) {
                BackToGame( this, EventArgs.Empty );
            }
            return entityManager.HandleInput( input );
        }    

        public override ScreenType Type() {
            return ScreenType.Inventory;
        }

        public override bool IsPopup() {
            return true;
        }
    }
}
