/*
 * Runs the Port Crown part of the text adventure as a set of scene handlers: the road and hill,
 * the forest, and the governor's mansion. Each handler draws one scene by setting the map
 * position, background, speaker, text and voice, then registers button choices whose targets are
 * other handlers, so the choices form the links between scenes. Progress is kept in the shared
 * actions flags, which both gate the branches and record what has happened. These flags drive the
 * Blondbeard ambush, the mansion password and arrest, and the governess and governor missions.
 * Scenes that set exitGame push a final scrolling-text screen.
 */
using _Core;
using Microsoft.Xna.Framework.Input;
using System;

namespace _Game
{
    // Port Crown
    internal partial class PaGameScreen : GameScreen
    {
        /// <summary>
        /// Road just south of the town gate. Coordinates follow the compass: going south from
        /// (0,-5) leads to (0,-6), and north is +1 in y. Choices follow one button layout
        /// throughout: X west, B east, Y north, A south or Continue.
        /// </summary>
        public void PortCrownHillPath1(object sender, EventArgs args)
        {
            AddMapPosition(0, -5);
            UpdateBackground("forest_path_1");
            mapLocationDescription = "Road";
            AddText("You are on a road leading up to the governor's mansion. To the north is the entrance to Port Crown.");
            AddChoice("North to Port Crown", Buttons.Y, PortCrownGate);
            AddChoice("South up the hill", Buttons.A, PortCrownHillPath2);
        }

        /// <summary>
        /// The southbound choice leads to the Blondbeard ambush only while every mirror piece is
        /// found and PortCrownMetBlondbeard is unset. Once that flag exists, the same button leads
        /// straight to the hilltop.
        /// </summary>
        public void PortCrownHillPath2(object sender, EventArgs args)
        {
            AddMapPosition(0, -6);
            UpdateBackground("forest_path_1");
            AddText("You are on a road leading up to the governor's mansion.");
            AddChoice("North to Port Crown", Buttons.Y, PortCrownHillPath1);
            // Both branches register the same label and button, so the player cannot tell whether
            // the ambush is coming.
            if (AllMirrorPiecesFound() && !actions.Contains(PirateAdventureAction.PortCrownMetBlondbeard))
            {
                AddChoice("South up the hill", Buttons.A, PortCrownHillPath3Blondbeard1);
            }
            else
            {
                AddChoice("South up the hill", Buttons.A, PortCrownHillPath3);
            }
        }

        /// <summary>
        /// Hilltop junction between the road, the forest and the mansion. It is reached from the
        /// road, the forest, the mansion entrance, and the "Fight Blondbeard" choice.
        /// </summary>
        public void PortCrownHillPath3(object sender, EventArgs args)
        {
            AddMapPosition(0, -7);
            UpdateBackground("forest_path_1");
            character = PirateAdventureCharacter.Max;
            mapLocationDescription = "Road";

            // With all pieces found, two cases arise. If the ambush has already happened (the flag
            // is set by PortCrownHillPath3Blondbeard1), Blondbeard becomes the battle enemy here.
            // Otherwise, for example when arriving from the forest before meeting him, only the
            // voice line plays.
            if (AllMirrorPiecesFound())
            {
                if (actions.Contains(PirateAdventureAction.PortCrownMetBlondbeard))
                {
                    battleEnemy = BattleEnemy.PortCrownBlondbeard;
                }
                else
                {
                    PlayVoice(AudioPlayed.IHateThatBigTurnip);
                }
            }

            AddText("You are the top of the hill. Port Crown lies to the north down the path. The imposing and large governor's mansion is waiting for you to the east. There's a large forest to the west.");
            AddChoice("West to forest", Buttons.X, PortCrownForest1);
            AddChoice("East towards mansion", Buttons.B, PortCrownMansionSecurity);
            AddChoice("North to Port Crown", Buttons.Y, PortCrownHillPath2);
        }

        /// <summary>
        /// First ambush step. The met flag is added here, before the player can pick "Fight
        /// Blondbeard". That ordering is what makes PortCrownHillPath3 pick the Blondbeard battle
        /// instead of the voice line.
        /// </summary>
        public void PortCrownHillPath3Blondbeard1(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.PortCrownBlondeBeard;
            // Setting the flag now also stops PortCrownHillPath2 from sending the player into the
            // ambush a second time.
            AddAction(PirateAdventureAction.PortCrownMetBlondbeard);
            AddText("I've waited in the forest a long time for you to collect the mirror pieces for me! It was fun watching you do all that work!");
            AddChoice("Continue", Buttons.A, PortCrownHillPath3Blondbeard2);
            PlayVoice("PortCrownBlondeBeard_opening");
        }

        /// <summary>
        /// Offers the two outcomes. Giving up the pieces ends the game; fighting just reopens the
        /// hilltop scene, which now has Blondbeard as its battle enemy.
        /// </summary>
        public void PortCrownHillPath3Blondbeard2(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.PortCrownBlondeBeard;
            AddText("Now be a good boy and hand over your booty to old Blondbeard, if you know what's good for you!");
            AddChoice("Give mirror pieces", Buttons.X, PortCrownHillPath3BlondbeardFail);
            AddChoice("Fight Blondbeard", Buttons.B, PortCrownHillPath3);
            PlayVoice("PortCrownBlondeBeard_handover");
        }

        /// <summary>
        /// Losing ending. The story text is passed to the scrolling screen without
        /// StringHelper.Wrap, unlike the four mansion endings.
        /// </summary>
        public void PortCrownHillPath3BlondbeardFail(object sender, EventArgs args)
        {
            string text = "You hand over all the magical mirror pieces to Blondbeard who then heads off towards the mansion to claim his prize from the Governess. Your men stare at you in disbelief for giving away your hard-earned spoils so cheaply, particularly to a pirate with a sissy name. I hope for your sake you have a recent savegame...";
            GameBase.ptr.AddScreen(new PaScrollingTextScreen(text, "parchment_fullscreen"));
            // Raised after the ending screen has been added, matching every other ending in this
            // class.
            exitGame = true;
        }

        /// <summary>
        /// Forest hub one step west of the hilltop at (-1,-7). It links west, north and south to
        /// the other forest scenes and east back to the hilltop.
        /// </summary>
        public void PortCrownForest1(object sender, EventArgs args)
        {
            AddMapPosition(-1, -7);
            UpdateBackground("forest4");
            mapLocationDescription = "Forest";
            AddText("You are in a dense forest. There's a path leading out of the forest to the east.");
            AddChoice("West into forest", Buttons.X, PortCrownForest4);
            AddChoice("East out of forest", Buttons.B, PortCrownHillPath3);
            AddChoice("North into forest", Buttons.Y, PortCrownForest5);
            AddChoice("South into forest", Buttons.A, PortCrownForest2);
        }

        /// <summary>
        /// Dead end north of the forest hub; its only choice returns south.
        /// </summary>
        public void PortCrownForest5(object sender, EventArgs args)
        {
            AddMapPosition(-1, -6);
            UpdateBackground("forest4");
            AddText("You are in a dense forest.");
            AddChoice("South into forest", Buttons.A, PortCrownForest1);
        }


        /// <summary>
        /// Corridor scene between the forest hub and the graffiti tree further south.
        /// </summary>
        public void PortCrownForest2(object sender, EventArgs args)
        {
            AddMapPosition(-1, -8);
            UpdateBackground("forest4");
            AddText("You are in a dense forest.");
            AddChoice("North into forest", Buttons.Y, PortCrownForest1);
            AddChoice("South into forest", Buttons.A, PortCrownForest3);
        }

        /// <summary>
        /// Southernmost forest scene at (-1,-9). The graffiti gives a hint about who is waiting in
        /// the forest.
        /// </summary>
        public void PortCrownForest3(object sender, EventArgs args)
        {
            AddMapPosition(-1, -9);
            UpdateBackground("forest4");
            AddText("You are in a dense forest. There's some graffiti carved into one of the trees.");
            AddChoice("North into forest", Buttons.Y, PortCrownForest2);
            AddChoice("Examine graffiti", Buttons.A, PortCrownForest3ExamineGraffiti);
        }

        /// <summary>
        /// Plays the same voice line as the hilltop does when all pieces are found but Blondbeard
        /// has not been met. Its only choice returns to the graffiti tree.
        /// </summary>
        public void PortCrownForest3ExamineGraffiti(object sender, EventArgs args)
        {
            PlayVoice("IHateThatBigTurnip");
            AddText("The graffiti reads : \"Blondbeard was here\".");
            AddChoice("Continue", Buttons.A, PortCrownForest3);
        }


        /// <summary>
        /// Western forest scene at (-2,-7), the only route north to the bandit clearing.
        /// </summary>
        public void PortCrownForest4(object sender, EventArgs args)
        {
            AddMapPosition(-2, -7);
            UpdateBackground("forest4");
            AddText("You are in a dense forest.");
            AddChoice("East into forest", Buttons.B, PortCrownForest1);
            AddChoice("North into forest", Buttons.Y, PortCrownBandits);
        }

        /// <summary>
        /// Reads the record for an enemy by casting the enum to an int index into battles. This
        /// assumes battles has an entry for every BattleEnemy value. The enemy counts as defeated
        /// only when its strength is exactly 0.
        /// </summary>
        bool EnemyDefeated(BattleEnemy type)
        {
            return 0 == battles[(int)type].strength;
        }

        /// <summary>
        /// Bandit clearing. It sets battleEnemy on every visit and does not check whether the
        /// bandits have already been beaten.
        /// </summary>
        public void PortCrownBandits(object sender, EventArgs args)
        {
            AddMapPosition(-2, -6);
            UpdateBackground("forest4");
            battleEnemy = BattleEnemy.PortCrownBandits;
            AddText("You are in a dense forest. There are bodies of slain bandits lying around.");
            AddChoice("Search bodies", Buttons.Y, PortCrownBanditsExamineBodies);
            AddChoice("South into forest", Buttons.A, PortCrownForest4);
        }

        /// <summary>
        /// The pocket watch is handed out at most once. It is not given again while
        /// FoundPocketWatch is set, nor after the pocket-watch mission is completed. Any later
        /// search takes the else branch, which gives only flavour text.
        /// </summary>
        public void PortCrownBanditsExamineBodies(object sender, EventArgs args)
        {
            if (!actions.Contains(PirateAdventureAction.FoundPocketWatch) && !actions.Contains(PirateAdventureAction.PortCrownPocketWatchMissionCompleted))
            {
                GameBase.ptr.AudioManager.PlaySound(successSound);
                AddAction(PirateAdventureAction.FoundPocketWatch);
                AddText("You search the bodies of the defeated men and find a pocket watch. Naturally you take it. It doesn't look like the owner needs to know the time anymore.");
            }
            else
            {
                AddText("You search the bodies of the fallen men again. Nothing turns up, other than your nose at the smell...");
            }
            AddChoice("Continue", Buttons.A, PortCrownBandits);
        }

        /// <summary>
        /// Mansion entrance. Entering goes through three checks in order. If no password has been
        /// given, the password prompt comes first. Once the password is known, the arrest applies
        /// if the burglar was told about the mansion and the player has not yet been arrested.
        /// Otherwise the player walks into the lobby.
        /// </summary>
        public void PortCrownMansionSecurity(object sender, EventArgs args)
        {
            AddMapPosition(1, -7);
            UpdateBackground("mansion_outside_1");
            character = PirateAdventureCharacter.Max;
            mapLocationDescription = "Road";
            AddText("You are at the entrance to the mansion residence of the governor of Port Crown. There are soldiers standing guard on either side of the front door, and they look as though they mean business.");
            AddChoice("West towards hill path", Buttons.X, PortCrownHillPath3);
            if (!actions.Contains(PirateAdventureAction.PortCrownGivenMansionPassword))
            {
                AddChoice("Enter mansion", Buttons.B, PortCrownMansionSecurityGivePassword);
            }
            else
            {
                // The arrest can happen only once, because PortCrownHillMansion1Arrested adds
                // PortScummArrestedAtGovernorsMansion. After that the condition fails and entry
                // leads to the lobby.
                if (actions.Contains(PirateAdventureAction.PortScummGaveBurglarInformationAboutGovernorsMansion) && !actions.Contains(PirateAdventureAction.PortScummArrestedAtGovernorsMansion))
                {
                    AddChoice("Enter mansion", Buttons.B, PortCrownHillMansion1Arrested);
                }
                else
                {
                    AddChoice("Enter mansion", Buttons.B, PortCrownHillMansion1);
                }
            }
        }

        /// <summary>
        /// Of the three answers, only "Mission certain death" (button A) succeeds. The other two
        /// share the failure handler, which returns to the entrance so the player can try again.
        /// </summary>
        public void PortCrownMansionSecurityGivePassword(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.PortCrownSoldier;
            PlayVoice("PortCrownSoldier_opening");
            AddText("Wait! First give me the password, you brute!");
            AddChoice("Mission fame and riches", Buttons.X, PortCrownMansionSecurityGivePasswordFail);
            AddChoice("Mission endless women", Buttons.B, PortCrownMansionSecurityGivePasswordFail);
            AddChoice("Mission certain death", Buttons.A, PortCrownMansionSecurityGivePasswordSuccess);
        }

        /// <summary>
        /// Records the password so later visits to the entrance skip the prompt, then continues
        /// straight into the lobby.
        /// </summary>
        public void PortCrownMansionSecurityGivePasswordSuccess(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.PortCrownSoldier;
            PlayVoice("PortCrownSoldier_success");
            AddAction(PirateAdventureAction.PortCrownGivenMansionPassword);
            AddText("Aye, that's correct. I don't know what business the likes of you may have with his grace the governor, but don't forget we are always on guard outside!");
            AddChoice("Continue", Buttons.A, PortCrownHillMansion1);
        }

        public void PortCrownMansionSecurityGivePasswordFail(object sender, EventArgs args)
        {
            PlayVoice("PortCrownSoldier_failed");
            character = PirateAdventureCharacter.PortCrownSoldier;
            AddText("I'm afraid that is the wrong answer!");
            AddChoice("Continue", Buttons.A, PortCrownMansionSecurity);
        }

        /// <summary>
        /// Sets the arrested flag before anything else so this branch cannot repeat. It then takes
        /// 100 gold through UpdatePlayerStats with a negative amount. Nothing shown here checks
        /// whether the player has that much gold.
        /// </summary>
        public void PortCrownHillMansion1Arrested(object sender, EventArgs args)
        {
            PlayVoice("PortCrownSoldier_jail");
            character = PirateAdventureCharacter.PortCrownSoldier;
            AddAction(PirateAdventureAction.PortScummArrestedAtGovernorsMansion);
            AddText("Not so fast! There was a break-in last night, and as you have been the only new visitor recently you must have given out the plans to the mansion! A fine and a few days in jail will sort you out!");
            UpdatePlayerStats(PlayerStatType.Gold, -100);
            AddChoice("Go to Jail", Buttons.A, PortCrownHillMansion1Arrested1);
        }

        /// <summary>
        /// Ends the arrest by moving on to the PortCrownFortJail handler instead of returning to
        /// the mansion.
        /// </summary>
        public void PortCrownHillMansion1Arrested1(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.Max;
            AddText("You are dragged off to the jail in Port Crown. After several days sharing a room with cockroaches and a rat you are eventually freed...");
            AddChoice("Continue", Buttons.A, PortCrownFortJail);
        }

        /// <summary>
        /// Mansion lobby at (2,-7), one step east of the entrance. PortScummVisitedGovernorsMansion
        /// is added on every entry, not only the first.
        /// </summary>
        public void PortCrownHillMansion1(object sender, EventArgs args)
        {
            AddMapPosition(2, -7);
            UpdateBackground("mansion_inside_1");
            mapLocationDescription = "Mansion";
            character = PirateAdventureCharacter.Max;
            PlayVoice(AudioPlayed.SeemsLikeANicePlace);
            AddAction(PirateAdventureAction.PortScummVisitedGovernorsMansion);
            AddText("You are in the entrance lobby of the mansion. You sense that you are in a place of refinement and taste, which is why you feel so out of place.");
            AddChoice("West to leave mansion", Buttons.X, PortCrownMansionSecurity);
            AddChoice("North to sitting room", Buttons.Y, PortCrownHillMansion2);
        }

        /// <summary>
        /// Sitting room, linking the lobby and the upper hallway.
        /// </summary>
        public void PortCrownHillMansion2(object sender, EventArgs args)
        {
            AddMapPosition(2, -6);
            UpdateBackground("mansion_inside_4");
            AddText("You are in the sitting room. Various expensive ornaments adorn the room. This room is far too cultured to suit your vulgar nature. In fact, you would term it as \"fancy\".");
            AddChoice("East to hallway", Buttons.B, PortCrownHillMansion3);
            AddChoice("South to entrance", Buttons.A, PortCrownHillMansion1);
        }

        /// <summary>
        /// First hallway, at (3,-6), linking the sitting room and the second hallway.
        /// </summary>
        public void PortCrownHillMansion3(object sender, EventArgs args)
        {
            AddMapPosition(3, -6);
            UpdateBackground("mansion_inside_4");
            AddText("You are in a hallway, the walls of which are set with various portraits of distinguished looking people. Being of a baser nature you don't appreciate the artistry of the brushwork.");
            AddChoice("West to sitting room", Buttons.X, PortCrownHillMansion2);
            AddChoice("South to hallway", Buttons.A, PortCrownHillMansion4);
        }

        /// <summary>
        /// Second hallway, the only way from the upper rooms down to the library.
        /// </summary>
        public void PortCrownHillMansion4(object sender, EventArgs args)
        {
            AddMapPosition(3, -7);
            UpdateBackground("mansion_inside_4");
            AddText("You are in another hallway. The marble floor is so polished you can almost see your reflection in it, which only serves to make you feel even more like an imposter.");
            AddChoice("North to hallway", Buttons.Y, PortCrownHillMansion3);
            AddChoice("South to library", Buttons.A, PortCrownHillMansion8);
        }

        /// <summary>
        /// Library hub at (3,-8), with exits to the study, the dining room and the hallway.
        /// </summary>
        public void PortCrownHillMansion8(object sender, EventArgs args)
        {
            AddMapPosition(3, -8);
            UpdateBackground("mansion_inside_4");
            AddText("You are in the library. The walls are stacked floor to ceiling with all manner of fine books on all kinds of important subjects. Unfortunately, being an uneducated dullard, you only see them as being useful for starting fires.");
            AddChoice("West to study", Buttons.X, PortCrownHillMansion9);
            AddChoice("East to dining room", Buttons.B, PortCrownHillMansion7);
            AddChoice("North to hallway", Buttons.Y, PortCrownHillMansion4);
        }

        /// <summary>
        /// The study picks one of three entry points to the governess dialogue. Before the mission
        /// starts, the full introduction plays. With the mission in progress and every mirror piece
        /// found, the completion scene plays. Otherwise the dialogue resumes at the mirror
        /// explanation (PortCrownHillMansion9GovernessIntro2) as a reminder.
        /// </summary>
        public void PortCrownHillMansion9(object sender, EventArgs args)
        {
            AddMapPosition(2, -8);
            UpdateBackground("mansion_inside_4");
            character = PirateAdventureCharacter.Max;
            AddText("You are in the study. There's a large mahogany desk here with a globe and writing set on it. The governess is here.");
            if (!actions.Contains(PirateAdventureAction.PortCrownGovernessMissionInProgress))
            {
                AddChoice("Speak to governess", Buttons.A, PortCrownHillMansion9GovernessIntroDescription);
            }
            else
            {
                if (AllMirrorPiecesFound())
                {
                    AddChoice("Speak to governess", Buttons.A, PortCrownHillMansion9GovernessMissionCompleted);
                }
                else
                {
                    AddChoice("Speak to governess", Buttons.A, PortCrownHillMansion9GovernessIntro2);
                }
            }
            AddChoice("East to library", Buttons.B, PortCrownHillMansion8);
        }

        /// <summary>
        /// First-visit narration before the governess speaks. It leads into the spoken introduction
        /// chain Intro0 to Intro4.
        /// </summary>
        public void PortCrownHillMansion9GovernessIntroDescription(object sender, EventArgs args)
        {
            UpdateBackground("mansion_inside_4");
            character = PirateAdventureCharacter.Max;
            AddText("You approach the governess. She's a woman in her thirties who looks good for her age and is obviously used to life's luxuries. However, as you ask about your mission you get the impression that beneath the pleasant exterior she has a ruthless heart of stone...");
            AddChoice("Continue", Buttons.A, PortCrownHillMansion9GovernessIntro0);
        }

        /// <summary>
        /// First spoken line of the governess introduction.
        /// </summary>
        public void PortCrownHillMansion9GovernessIntro0(object sender, EventArgs args)
        {
            UpdateBackground("mansion_inside_4");
            character = PirateAdventureCharacter.PortCrownGoverness;
            PlayVoice("PortCrownGoverness_opening");
            AddText("So you have found me. That took longer than I expected for a man of your means! Come a little closer, as I have a request, no, a demand to make of you...");
            AddChoice("Continue", Buttons.A, PortCrownHillMansion9GovernessIntro1);
        }

        /// <summary>
        /// Middle of the first-time introduction. It continues into Intro2, the same scene that
        /// repeat visits start from.
        /// </summary>
        public void PortCrownHillMansion9GovernessIntro1(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.PortCrownGoverness;
            PlayVoice("PortCrownGoverness_opening_2");
            AddText("You should not worry about the soldiers of Port Crown, as I have instructed them not to bother you anymore. In return I want you to find something for me, using whatever means necessary...");
            AddChoice("Continue", Buttons.A, PortCrownHillMansion9GovernessIntro2);
        }

        /// <summary>
        /// Shared by the first visit and repeat visits, so it adds no flags. The decision about
        /// which path the player is on is left to Intro3.
        /// </summary>
        public void PortCrownHillMansion9GovernessIntro2(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.PortCrownGoverness;
            PlayVoice("PortCrownGoverness_opening_3");
            AddText("There is a magical mirror that bestows youth upon the person who is in possession of it. Unfortunately this mirror was broken a long time ago. I already have one piece of the mirror... there are seven more...");
            AddChoice("Continue", Buttons.A, PortCrownHillMansion9GovernessIntro3);
        }

        /// <summary>
        /// Branch point for the introduction. If the mission flag is already set, this is a repeat
        /// visit and the dialogue jumps to the closing reminder, skipping the gold. On the first
        /// visit the flag is added here, so Intro4 and its gold payment can be reached only once.
        /// </summary>
        public void PortCrownHillMansion9GovernessIntro3(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.PortCrownGoverness;
            PlayVoice("PortCrownGoverness_opening_4");
            AddText("You should know that you are not the first person I have asked to do this. I first approached the pirate \"Blond beard\" but for some reason he declined...");
            if (actions.Contains(PirateAdventureAction.PortCrownGovernessMissionInProgress))
            {
                AddChoice("Continue", Buttons.A, PortCrownHillMansion9GovernessMissionNotCompleted);
            }
            else
            {
                AddAction(PirateAdventureAction.PortCrownGovernessMissionInProgress);
                AddChoice("Continue", Buttons.A, PortCrownHillMansion9GovernessIntro4);
            }
        }

        /// <summary>
        /// Pays GoldFromGoverness. This can happen once per playthrough, because Intro3 sets the
        /// mission flag before this scene is reachable.
        /// </summary>
        public void PortCrownHillMansion9GovernessIntro4(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.PortCrownGoverness;
            PlayVoice("PortCrownGoverness_opening_5");
            AddText("I give you a sum of gold so you can buy yourself a seagoing vessel at the shipyards. Be warned, if I have not heard from you in 30 days then I will put a price on your head so high you will never see another day...");
            UpdatePlayerStats(PlayerStatType.Gold, GoldFromGoverness);
            AddChoice("Continue", Buttons.A, PortCrownHillMansion9GovernessMissionNotCompleted);
        }

        /// <summary>
        /// Closing reminder for both first and repeat visits. It returns to the study, where the
        /// choice now routes by the mission flag.
        /// </summary>
        public void PortCrownHillMansion9GovernessMissionNotCompleted(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.PortCrownGoverness;
            PlayVoice("PortCrownGoverness_opening_6");
            AddText("Once you have acquired all seven pieces of the mirror then bring them to me. If you can do that then you will never want for rum or anything else ever again...");
            AddChoice("Continue", Buttons.A, PortCrownHillMansion9);
        }

        /// <summary>
        /// Reached from the study only when the mission is in progress and every mirror piece is
        /// found. It leads to the ending selection.
        /// </summary>
        public void PortCrownHillMansion9GovernessMissionCompleted(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.PortCrownGoverness;
            PlayVoice("PortCrownGoverness_success");
            AddText("Remarkable... you actually completed my mission! Now... who are you going to spend all that gold with?");
            AddChoice("Continue", Buttons.A, PortCrownHillMansion9GovernessMissionCompletedFinalChoice);
        }

        /// <summary>
        /// Ending selection. RemoveText clears the dialogue so only the four partner choices are
        /// shown over the FinalChoice background. Each choice leads to its own ending handler.
        /// </summary>
        public void PortCrownHillMansion9GovernessMissionCompletedFinalChoice(object sender, EventArgs args)
        {
            GameBase.ptr.AudioManager.PlaySound(treeFallDownSound);
            UpdateBackground("FinalChoice");
            character = PirateAdventureCharacter.Max;
            RemoveText();
            AddChoice("Lapsed nun", Buttons.X, PortCrownHillMansion9GovernessMissionCompleted1);
            AddChoice("Amazonian debater", Buttons.Y, PortCrownHillMansion9GovernessMissionCompleted2);
            AddChoice("Lagoon temptress", Buttons.A, PortCrownHillMansion9GovernessMissionCompleted3);
            AddChoice("Exotic alchemist", Buttons.B, PortCrownHillMansion9GovernessMissionCompleted4);
        }

        /// <summary>
        /// Each of the four endings follows the same pattern. The story text is wrapped with
        /// StringHelper.Wrap(text, 45) and handed to a PaScrollingTextScreen along with that
        /// ending's background and speech asset. Then exitGame is set.
        /// </summary>
        public void PortCrownHillMansion9GovernessMissionCompleted1(object sender, EventArgs args)
        {
            string text = "With your new found wealth you track down the nun you met at Port Spice and you begin your new life together. However now she has shaken off the bonds of decency she has devoted herself to a life of relentless hedonism. After a year of no sleep and endless partying your poor pirate body gives up the ghost.\n\nWell, it was good while it lasted...";
            GameBase.ptr.AddScreen(new PaScrollingTextScreen( StringHelper.Wrap(text, 45), "FinalChoiceNun", "ending_speech_1"));
            exitGame = true;
        }

        /// <summary>
        /// Second ending. It follows the same wrap, push-screen, set-exitGame sequence as the
        /// first, with its own background and speech asset.
        /// </summary>
        public void PortCrownHillMansion9GovernessMissionCompleted2(object sender, EventArgs args)
        {
            string text = "Brains as well as beauty! That's what you thought when you proposed to your new Amazonian partner! Little did you know that once married your new spouse would divorce you and take all your wealth, using it to kickstart her own cosmetics business.\n\nAfter a drunken year you fall down dead at the gambling tables of Port Scumm. The end.";
            GameBase.ptr.AddScreen(new PaScrollingTextScreen( StringHelper.Wrap(text, 45), "FinalChoiceForum", "ending_speech_2"));
            exitGame = true;
        }

        /// <summary>
        /// Third ending, built the same way with the lagoon background and its own speech asset.
        /// </summary>
        public void PortCrownHillMansion9GovernessMissionCompleted3(object sender, EventArgs args)
        {
            string text = "At first your new life with the girl you met at the lagoon is sweet enough, but after a while her constant talk about all things Spanish begins to wear you down. She eventually has an affair with the waiter at the local tapas restaurant and leaves you. With your heart broken, you live out your days in a drunken haze of regret, the gambling table your only friend...";
            GameBase.ptr.AddScreen(new PaScrollingTextScreen(StringHelper.Wrap(text, 45), "FinalChoiceLagoon", "ending_speech_3"));
            exitGame = true;
        }

        /// <summary>
        /// Fourth ending, built the same way with the alchemist background and its own speech
        /// asset.
        /// </summary>
        public void PortCrownHillMansion9GovernessMissionCompleted4(object sender, EventArgs args)
        {
            string text = "The exotic alchemist is thrilled to hear from you again, and before long you are both enjoying a blissful life on a secluded island. However little do you know your bliss is more to do with the potions she has been feeding you. You awake one morning to find your partner has gone missing with all your gold. You now have only the gulls and crabs for company to last out your days...";
            GameBase.ptr.AddScreen(new PaScrollingTextScreen( StringHelper.Wrap(text, 45), "FinalChoiceAlchemist", "ending_speech_4"));
            exitGame = true;
        }

        /// <summary>
        /// Dining room at (4,-8). The governor's description is shown only until
        /// PortCrownMetGovernor is set; after that, talking to him goes straight to the dialogue.
        /// </summary>
        public void PortCrownHillMansion7(object sender, EventArgs args)
        {
            AddMapPosition(4, -8);
            UpdateBackground("mansion_inside_4");
            character = PirateAdventureCharacter.Max;
            AddText("You are in the dining room, which is presumably used for many social occasions. A long wooden table spans almost the entire room. It has enough silverware on it to keep you in rum for a whole year. The governor is here, looking out of the window.");
            AddChoice("West to library", Buttons.X, PortCrownHillMansion8);
            if (actions.Contains(PirateAdventureAction.PortCrownMetGovernor))
            {
                AddChoice("Speak to governor", Buttons.A, PortCrownHillMansion7SpeakToGovernor);
            }
            else
            {
                AddChoice("Speak to governor", Buttons.A, PortCrownHillMansion7SpeakToGovernorDescription);
            }
            AddChoice("North to bedroom", Buttons.Y, PortCrownHillMansion5);
        }

        /// <summary>
        /// Marks the governor as met, so later visits skip this narration, then goes on to the
        /// dialogue.
        /// </summary>
        public void PortCrownHillMansion7SpeakToGovernorDescription(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.Max;
            AddAction(PirateAdventureAction.PortCrownMetGovernor);
            AddText("The governor is a stout man who looks as though he enjoys fine food and wine. You can imagine he hasn't done anything of importance in years. Port Crown is basically run by the Crown Navy, the governor is just a figurehead");
            AddChoice("Continue", Buttons.A, PortCrownHillMansion7SpeakToGovernor);
        }

        /// <summary>
        /// The governor's reply depends on champagne-mission progress. Once the mission is
        /// completed, he only thanks the player and offers no hand-in choices. Otherwise the first
        /// conversation starts the mission and later ones play a reminder.
        /// </summary>
        public void PortCrownHillMansion7SpeakToGovernor(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.PortCrownGoverner;
            if (actions.Contains(PirateAdventureAction.PortCrownChampagneMissionCompleted))
            {
                AddText("Thank you so much for finding my champagne! <hic>");
                PlayVoice("PortCrownGoverner_thanks");
            }
            else
            {
                if (!actions.Contains(PirateAdventureAction.PortCrownChampagneMissionInProgress))
                {
                    AddAction(PirateAdventureAction.PortCrownChampagneMissionInProgress);
                    AddText("Sir, you appear to be a man of nefarious means. I lost a fine vintage of champagne some time ago, during a battle on a navy warship. If you can return it to me then I will reward you handsomely!");
                    PlayVoice("PortCrownGoverner_opening");
                }
                else
                {
                    AddText("Don't forget that if you can return my champagne to me I will reward you handsomely, old boy...");
                    PlayVoice("PortCrownGoverner_reminder");
                }
                // The two hand-in choices are checked separately, so both appear when the player
                // holds champagne and wine. If the player holds neither, only Continue is offered.
                if (actions.Contains(PirateAdventureAction.FoundBottleOfChampagne))
                {
                    AddChoice("Give him champagne", Buttons.Y, PortCrownHillMansion7SpeakToGovernorReturnChampagne);
                }
                if (actions.Contains(PirateAdventureAction.FoundBottleOfWine))
                {
                    AddChoice("Give him bottle of wine", Buttons.B, PortCrownHillMansion7SpeakToGovernorReturnWine);
                }
            }
            AddChoice("Continue", Buttons.A, PortCrownHillMansion7);
        }

        /// <summary>
        /// Completes the mission. The in-progress flag is swapped for the completed one, which
        /// changes the governor's future replies to thanks. HideFoundBottleOfChampagne is added,
        /// and 200 gold is paid. Because the completed branch offers no hand-in choices, the reward
        /// cannot be claimed twice.
        /// </summary>
        public void PortCrownHillMansion7SpeakToGovernorReturnChampagne(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.PortCrownGoverner;
            RemoveAction(PirateAdventureAction.PortCrownChampagneMissionInProgress);
            AddAction(PirateAdventureAction.PortCrownChampagneMissionCompleted);
            AddAction(PirateAdventureAction.HideFoundBottleOfChampagne);
            UpdatePlayerStats(PlayerStatType.Gold, 200);
            AddText("Ah... you have returned my treasure to me! Well done in finding it, old boy. It means more to me than anything... except the governess of course!");
            AddChoice("Continue", Buttons.A, PortCrownHillMansion7);
            PlayVoice("PortCrownGoverner_success");
        }

        /// <summary>
        /// Wine is refused without changing any flags or items. Returning to the dialogue therefore
        /// shows the reminder and the wine choice again.
        /// </summary>
        public void PortCrownHillMansion7SpeakToGovernorReturnWine(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.PortCrownGoverner;
            AddText("No you have brought me wine, old boy. I asked for a fine vintage of champagne! I am above such coarse drinks, you know!");
            AddChoice("Continue", Buttons.A, PortCrownHillMansion7SpeakToGovernor);
            PlayVoice("PortCrownGoverner_wine");
        }

        /// <summary>
        /// Main bedroom at (4,-7), north of the dining room. It leads north to the
        /// PortCrownHillMansion6 bathroom handler.
        /// </summary>
        public void PortCrownHillMansion5(object sender, EventArgs args)
        {
            AddMapPosition(4, -7);
            UpdateBackground("mansion_inside_4");
            AddText("You are in the main bedroom. An enormous four poster bed dominates the room. By the looks of it you guess it has only been used for sleeping. You find yourself thinking back to an ex girlfriend...");
            AddChoice("North to bathroom", Buttons.Y, PortCrownHillMansion6);
            AddChoice("South to dining room", Buttons.A, PortCrownHillMansion7);
        }
    }
}
