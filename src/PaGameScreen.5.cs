/*
 * Builds the scenes of the Amazonian island for a choice-driven adventure, one handler per scene,
 * each taking the (sender, EventArgs) event shape. A handler sets `character`, and for rooms also
 * a map cell, background and `mapLocationDescription`, then adds text and the choices that lead
 * on; each choice passes another handler as the next scene. Progress lives in the shared `actions`
 * collection: talking to a girl adds her MissionInProgress flag, holding the wanted item adds a
 * "Give" choice, and the success handler swaps item and InProgress for MissionCompleted plus a
 * combination flag. The summit dials read all five MissionCompleted flags to award the mirror
 * piece.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using _Core;

namespace _Game
{
    internal partial class PaGameScreen : GameScreen
    {
        /// <summary>
        /// A description-only scene. It narrates with the Max character, plays a voice picked from
        /// the AudioPlayed enum, and offers a single Continue back to the lagoon scene. It leaves
        /// `actions` unchanged.
        /// </summary>
        public void IsleOfTheAmazoniansSecludedLagoonBikiniExamine(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.Max;
            PlayVoice(AudioPlayed.SomeGirlsAreBiggerThanOthers);
            AddText("The owner of this bikini is obviously a big girl. It is made of some kind of leather material. " +
                "I wonder if she will be back soon?");
            AddChoice("Continue", Buttons.A, IsleOfTheAmazoniansSecludedLagoon);
        }

        /// <summary>
        /// Refuses the take. No AddAction call is made, so the bikini never enters the player's
        /// items. Continue returns to the lagoon exactly as the examine handler does.
        /// </summary>
        public void IsleOfTheAmazoniansSecludedLagoonBikiniTake(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.Max;
            PlayVoice(AudioPlayed.ItsNotMySize);
            AddText("There's no way you would want to be caught with this on your person, either dead or alive!");
            AddChoice("Continue", Buttons.A, IsleOfTheAmazoniansSecludedLagoon);
        }
    
        /// <summary>
        /// The harbor sits in map cell (0,1), one step west of the city entrance at (1,1). This
        /// matches the "West to harbor" exit there, so a decrease in the first coordinate means
        /// west. This is the only handler here that sets `gameLocation`. It also sets the
        /// description "Harbor" for the map.
        /// </summary>
        public void IsleOfTheAmazoniansHarbour1(object sender, EventArgs args)
        {
            AddMapPosition(0, 1);
            gameLocation = PirateAdventureLocation.Max;
            character = PirateAdventureCharacter.Max;
            UpdateBackground("harbor3");
            mapLocationDescription = "Harbor";
            AddText("You are at the western part of the harbor. A large statue of a mermaid looks out to sea.");
            // Each choice in a scene takes its own button. The pattern here is X for west or a
            // side action, B for east, Y for north and A for south or Continue. Some rooms give A
            // to a local action instead.
            AddChoice("Examine mermaid statue", Buttons.X, IsleOfTheAmazoniansHarbour1ExamineMermaid);
            AddChoice("South towards ship", Buttons.A, IsleOfTheAmazoniansStart);
        }

        /// <summary>
        /// PlayVoice is called here with a string key, while the bikini scenes pass an AudioPlayed
        /// value. Both forms are in use across the file. The mermaid scene reapplies the "harbor3"
        /// background before returning to Harbour1 through Continue.
        /// </summary>
        public void IsleOfTheAmazoniansHarbour1ExamineMermaid(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.Max;
            UpdateBackground("harbor3");
            PlayVoice("ShesJustNotMyType");
            AddText("The upper body of a woman and the lower body of a fish? I cannot think of a more useless combination...");
            AddChoice("Continue", Buttons.A, IsleOfTheAmazoniansHarbour1);
        }
    
        /// <summary>
        /// A room whose contents depend on the Amazon5 quest. The three exits are always offered.
        /// The girl appears only until her quest is finished.
        /// </summary>
        public void IsleOfTheAmazoniansCityEntrance(object sender, EventArgs args)
        {
            AddMapPosition(1, 1);
            character = PirateAdventureCharacter.Max;
            UpdateBackground("amazon_courtyard");
            mapLocationDescription = "City";
            // Once Amazon5MissionCompleted is set, both the girl's sentence and the "Speak to
            // girl" choice are dropped. This makes the success handler unreachable, so the reward
            // flags cannot be granted a second time.
            if (actions.Contains(PirateAdventureAction.IsleOfTheAmazoniansAmazon5MissionCompleted))
            {
                AddText("You are standing at the entrance to the city of Amazonia. A huge gate is in front of you. This place is so different to " +
                    "everywhere else you've seen; it's all clean and classical-looking.");
            }
            else
            {
                AddText("You are standing at the entrance to the city of Amazonia. A huge gate is in front of you. This place is so different to " +
                    "everywhere else you've seen; it's all clean and classical-looking. There's a young girl here.");
                AddChoice("Speak to girl", Buttons.Y, IsleOfTheAmazoniansCityEntranceSpeakToGirl);
            }
            AddChoice("West to harbor", Buttons.X, IsleOfTheAmazoniansHarbour1);
            AddChoice("East to archway", Buttons.B, IsleOfTheAmazoniansTriumphalArch);
            AddChoice("South toward ship", Buttons.A, IsleOfTheAmazoniansStart);
        }
    
        /// <summary>
        /// Runs the Amazon5 quest dialogue, which uses the same three-step pattern as the Amazon2
        /// and Amazon3 handlers. The InProgress flag chooses between the opening speech and the
        /// reminder. The FoundSilverHairbrush flag decides whether the hand-over choice appears.
        /// </summary>
        public void IsleOfTheAmazoniansCityEntranceSpeakToGirl(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.IsleOfTheAmazoniansAmazon5;
            // On the first visit no flag is set, so the else branch plays the opening speech and
            // adds InProgress. Every later visit, until success, takes this branch and plays the
            // "ongoing" reminder.
            if(actions.Contains(PirateAdventureAction.IsleOfTheAmazoniansAmazon5MissionInProgress))
            {
                AddText("My lovely hair... I just cannot seem to get the knots out...");
                PlayVoice("Amazon5_ongoing");
            }
            else
            {
                PlayVoice("Amazon5_opening");
                AddAction(PirateAdventureAction.IsleOfTheAmazoniansAmazon5MissionInProgress);
                AddText("If only I had a way of brushing my golden hair, I would be so much happier. " +
                    "Kind sir, if you can give me what I want I will do you a favor in return...");
            }
            // This check is independent of the one above. A player who already holds the hairbrush
            // on the first visit sees the opening speech and the "Give hair brush" choice
            // together.
            if(actions.Contains(PirateAdventureAction.FoundSilverHairbrush))
            {
                AddChoice("Give hair brush", Buttons.Y, IsleOfTheAmazoniansCityEntranceSpeakToGirlSuccess);
            }
            AddChoice("Continue", Buttons.A, IsleOfTheAmazoniansCityEntrance);
        }
    
        /// <summary>
        /// Completes the Amazon5 quest. It is reachable only from the girl's dialogue while
        /// FoundSilverHairbrush is set.
        /// </summary>
        public void IsleOfTheAmazoniansCityEntranceSpeakToGirlSuccess(object sender, EventArgs args)
        {
            PlayVoice("Amazon5_success");
            character = PirateAdventureCharacter.IsleOfTheAmazoniansAmazon5;
            // Adding MissionCompleted hides the girl at the city entrance.
            // FoundAmazonIslandCombination5 records the reward note. Removing InProgress and the
            // hairbrush means the dialogue branches above can no longer fire for this quest.
            AddAction(PirateAdventureAction.IsleOfTheAmazoniansAmazon5MissionCompleted);
            AddAction(PirateAdventureAction.FoundAmazonIslandCombination5);
            RemoveAction(PirateAdventureAction.IsleOfTheAmazoniansAmazon5MissionInProgress);
            RemoveAction(PirateAdventureAction.FoundSilverHairbrush);
            AddText("Oh thank you, kind sir. I can now spend all day brushing my hair and admiring myself in the mirror! " +
                "Please take this note giving the fifth part of the temple safe as a reward.");
            AddChoice("Continue", Buttons.A, IsleOfTheAmazoniansCityEntrance);
        }
    
        /// <summary>
        /// The archway is at (2,1), and its "North to courtyard" exit leads to (2,2). Going north
        /// therefore raises the second coordinate by one. The arch has no south exit, so A is
        /// unused here.
        /// </summary>
        public void IsleOfTheAmazoniansTriumphalArch(object sender, EventArgs args)
        {
            AddMapPosition(2, 1);
            character = PirateAdventureCharacter.Max;
            UpdateBackground("amazon_archways");
            AddText("You are at the triumphal archways, each one celebrating the success of the Amazonians in defending their beautiful city.");
            AddChoice("West to city entrance", Buttons.X, IsleOfTheAmazoniansCityEntrance);
            AddChoice("North to courtyard", Buttons.Y, IsleOfTheAmazoniansCourtyard);
        }

        /// <summary>
        /// The courtyard is the four-way hub at (2,2). West leads to the training area (1,2), east
        /// to the temple square (3,2), north to the exercise yard (2,3) and south back to the arch
        /// (2,1).
        /// </summary>
        public void IsleOfTheAmazoniansCourtyard(object sender, EventArgs args)
        {
            AddMapPosition(2, 2);
            character = PirateAdventureCharacter.Max;
            UpdateBackground("amazon_courtyard");
            AddText("You are in a courtyard. There are various women standing around gossiping, though you notice that every now and then they glance " +
                "over in your direction. Doors lead off in all directions.");
            AddChoice("West to training area", Buttons.X, IsleOfTheAmazoniansTrainingArea);
            AddChoice("East to temple square", Buttons.B, IsleOfTheAmazoniansTempleSquare);
            AddChoice("North to exercise yard", Buttons.Y, IsleOfTheAmazoniansExerciseYard);
            AddChoice("South to archway", Buttons.A, IsleOfTheAmazoniansTriumphalArch);
        }
    
        /// <summary>
        /// The training area at (1,2) has only one exit, east to the courtyard. Button A is given
        /// to examining the targets instead of a south move. X starts archery practice.
        /// </summary>
        public void IsleOfTheAmazoniansTrainingArea(object sender, EventArgs args)
        {
            AddMapPosition(1, 2);
            character = PirateAdventureCharacter.Max;
            UpdateBackground("amazon_courtyard");
            AddText("You are in a training area. There are lots of archery targets here. Several Amazon soldiers are practicing their archery skills.");
            AddChoice("Practice archery", Buttons.X, IsleOfTheAmazoniansTrainingAreaArcheryPractice);
            AddChoice("East to courtyard", Buttons.B, IsleOfTheAmazoniansCourtyard);
            AddChoice("Examine targets", Buttons.A, IsleOfTheAmazoniansTrainingAreaTargetsExamine);
        }

        /// <summary>
        /// A fixed outcome with no check and no flag change. The archery attempt always fails, and
        /// Continue returns to the training area.
        /// </summary>
        public void IsleOfTheAmazoniansTrainingAreaArcheryPractice(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.Max;
            UpdateBackground("amazon_courtyard");
            PlayVoice("IUsedToBeSoGoodAtThis");
            AddText("You find yourself a bow and arrow and let fly a few shots. However you are better practiced with a pistol, as all of the " +
                "arrows miss the target. You hear sniggers around you...");
            AddChoice("Continue", Buttons.A, IsleOfTheAmazoniansTrainingArea);
        }
    
        /// <summary>
        /// Descriptive text only. It leaves `character` as Max and does not call UpdateBackground
        /// or PlayVoice before Continue returns to the training area.
        /// </summary>
        public void IsleOfTheAmazoniansTrainingAreaTargetsExamine(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.Max;
            AddText("You inspect the archery targets. To your astonishment almost all of the arrow holes are within an inch of the bullseye. " +
                "You wouldn't want to have a quarrel with these women!");
            AddChoice("Continue", Buttons.A, IsleOfTheAmazoniansTrainingArea);
        }
    
        /// <summary>
        /// The exercise yard is at (2,3). It links west to the armory (1,3), north to the guard
        /// room (2,4) and south to the courtyard (2,2). B is given to the exercise action because
        /// the yard has no east exit.
        /// </summary>
        public void IsleOfTheAmazoniansExerciseYard(object sender, EventArgs args)
        {
            AddMapPosition(2, 3);
            character = PirateAdventureCharacter.Max;
            UpdateBackground("amazon_courtyard");
            AddText("You are in the exercise yard. There's a running track here along with various exercise machines. " +
                "There are a few women here exercising... you try to stop yourself staring.");
            AddChoice("West to armory", Buttons.X, IsleOfTheAmazoniansArmory);
            AddChoice("Do some exercise", Buttons.B, IsleOfTheAmazoniansExerciseYardTryExercising);
            AddChoice("North to guard room", Buttons.Y, IsleOfTheAmazoniansGuardRoom);
            AddChoice("South to courtyard", Buttons.A, IsleOfTheAmazoniansCourtyard);
        }

        /// <summary>
        /// A fixed failure scene. It plays the "IAmHavingAnOffDay" voice and returns to the yard
        /// without touching `actions`.
        /// </summary>
        public void IsleOfTheAmazoniansExerciseYardTryExercising(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.Max;
            PlayVoice("IAmHavingAnOffDay");
            AddText("You attempt to lift one of the weights but cannot budge it. As one of the Amazonian guards lifts it easily you try to " +
                "explain to her that you are feeling unwell. Not surprisingly she doesn't look convinced.");
            AddChoice("Continue", Buttons.A, IsleOfTheAmazoniansExerciseYard);
        }
    
        /// <summary>
        /// The armory at (1,3) depends on the Amazon2 quest, in the same way the city entrance
        /// depends on Amazon5. It does not call UpdateBackground.
        /// </summary>
        public void IsleOfTheAmazoniansArmory(object sender, EventArgs args)
        {
            AddMapPosition(1, 3);
            character = PirateAdventureCharacter.Max;
            // With Amazon2MissionCompleted set, the girl is no longer mentioned and her dialogue
            // cannot be reached. Without it, "Speak to girl" is bound to A, which is free because
            // the armory has no south exit.
            if (actions.Contains(PirateAdventureAction.IsleOfTheAmazoniansAmazon2MissionCompleted))
        {
            AddText("You are in the Amazonian armory. There's lots of armor and weapons here, all neatly placed in racks and protected by guards.");
        }
        else
        {
            AddText("You are in the Amazonian armory. There's lots of armor and weapons here, all neatly placed in racks and protected by guards. There's a " +
                    "girl here who seems to be examining her feet.");
            AddChoice("Speak to girl", Buttons.A, IsleOfTheAmazoniansArmorySpeakToGirl);
        }
        AddChoice("Examine armor", Buttons.X, IsleOfTheAmazoniansArmoryArmorExamine);
        AddChoice("East to exercise yard", Buttons.B, IsleOfTheAmazoniansExerciseYard);
        }

        /// <summary>
        /// The Amazon2 version of the quest dialogue. The first visit adds InProgress and plays
        /// "Amazon2_opening". Later visits play "Amazon2_ongoing". FoundFineShoes adds "Give shoes
        /// to girl" on Y alongside Continue on A.
        /// </summary>
        public void IsleOfTheAmazoniansArmorySpeakToGirl(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.IsleOfTheAmazoniansAmazon2;
            if(actions.Contains(PirateAdventureAction.IsleOfTheAmazoniansAmazon2MissionInProgress))
            {
                AddText("I shave my legs regularly... if only I had something to make my feet look as nice...");
                PlayVoice("Amazon2_ongoing");
            }
            else
            {
                PlayVoice("Amazon2_opening");
                AddAction(PirateAdventureAction.IsleOfTheAmazoniansAmazon2MissionInProgress);
                AddText("If only I had a nice pair of shoes, I would be the envy of all the girls in the town! Kind sir, if you bring " +
                    "me what I want I can give you something you may find useful...");
            }
            if(actions.Contains(PirateAdventureAction.FoundFineShoes))
            {
                AddChoice("Give shoes to girl", Buttons.Y, IsleOfTheAmazoniansArmorySpeakToGirlSuccess);
            }
            AddChoice("Continue", Buttons.A, IsleOfTheAmazoniansArmory);
        }

        /// <summary>
        /// Completes Amazon2. The flags change before the voice and text, but nothing between them
        /// reads `actions`, so the order has no effect on the outcome. Example: with InProgress and
        /// FoundFineShoes set, the handler leaves Amazon2MissionCompleted and
        /// FoundAmazonIslandCombination2 in place of those two flags.
        /// </summary>
        public void IsleOfTheAmazoniansArmorySpeakToGirlSuccess(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.IsleOfTheAmazoniansAmazon2;
            AddAction(PirateAdventureAction.IsleOfTheAmazoniansAmazon2MissionCompleted);
            AddAction(PirateAdventureAction.FoundAmazonIslandCombination2);
            RemoveAction(PirateAdventureAction.IsleOfTheAmazoniansAmazon2MissionInProgress);
            RemoveAction(PirateAdventureAction.FoundFineShoes);
            PlayVoice("Amazon2_success");
            AddText("These shoes are so fine I'm surprised you didn't keep them for yourself! Thank you, and take this note detailing the second safe combination in return.");
            AddChoice("Continue", Buttons.A, IsleOfTheAmazoniansArmory);
        }
    
        /// <summary>
        /// Flavor text with no state change. Continue returns to the armory, and the girl's
        /// presence there is decided again by the Amazon2 check.
        /// </summary>
        public void IsleOfTheAmazoniansArmoryArmorExamine(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.Max;
            AddText("All the armor is made of bronze shaped to fit the female form. There are silver spears and helmets with peacock feathers " +
                "coming out of the top. All very tasteful... but would any of it stop a musket ball?");
            AddChoice("Continue", Buttons.A, IsleOfTheAmazoniansArmory);
        }
    
        /// <summary>
        /// The guard room at (2,4) is the north end of the city column above the exercise yard. It
        /// leads west to the jail (1,4). It has no quest check.
        /// </summary>
        public void IsleOfTheAmazoniansGuardRoom(object sender, EventArgs args)
        {
            AddMapPosition(2, 4);
            character = PirateAdventureCharacter.Max;
            AddText("You are in a guard room which serves as the entrance to the city jail. Two Amazonian guards are sat a table nearby looking at books.");
            AddChoice("West to jail", Buttons.X, IsleOfTheAmazoniansJail);
            AddChoice("Speak to guards", Buttons.B, IsleOfTheAmazoniansGuardRoomSpeakToGuards);
            AddChoice("South to exercise yard", Buttons.A, IsleOfTheAmazoniansExerciseYard);
        }

        /// <summary>
        /// Talking to the guards only yields descriptive text. No flag is read or set, so the
        /// result is the same on every visit.
        /// </summary>
        public void IsleOfTheAmazoniansGuardRoomSpeakToGuards(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.Max;
            AddText("The guards are too busy gossiping between themselves to bother with you. They are looking at books that contain new fashion designs. " +
                "You didn't know such things existed until now.");
            AddChoice("Continue", Buttons.A, IsleOfTheAmazoniansGuardRoom);
        }
    
        /// <summary>
        /// The jail at (1,4) always offers "Speak to girl" on X, because no flag controls it. Its
        /// only exit is east back to the guard room.
        /// </summary>
        public void IsleOfTheAmazoniansJail(object sender, EventArgs args)
        {
            AddMapPosition(1, 4);
            character = PirateAdventureCharacter.Max;
            AddText("You are in the jail cells of the city of Amazonia. Most of them are empty, " +
                "though one of them is occupied by a sad looking girl.");
            AddChoice("Speak to girl", Buttons.X, IsleOfTheAmazoniansJailSpeakToGirl);
            AddChoice("East to guard room", Buttons.B, IsleOfTheAmazoniansGuardRoom);
        }

        /// <summary>
        /// The jailed girl's scene plays "TheWomenOnThisIslandAreCrazy" and shows one line of text.
        /// It is not tied to any quest flag.
        /// </summary>
        public void IsleOfTheAmazoniansJailSpeakToGirl(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.Max;
            PlayVoice("TheWomenOnThisIslandAreCrazy");
            AddText("The girl tells you she was thrown in jail for daring to suggest that men should be treated equally to women.");
            AddChoice("Continue", Buttons.A, IsleOfTheAmazoniansJail);
        }
    
        /// <summary>
        /// The temple square at (3,2) is the second hub. It leads west to the courtyard, east to
        /// the living area (4,2), north to the temple entrance (3,3) and south to the forum (3,1).
        /// </summary>
        public void IsleOfTheAmazoniansTempleSquare(object sender, EventArgs args)
        {
            AddMapPosition(3, 2);
            character = PirateAdventureCharacter.Max;
            UpdateBackground("amazon_courtyard");
            AddText("You are in the temple square, with doors leading off in all directions.");
            AddChoice("West to courtyard", Buttons.X, IsleOfTheAmazoniansCourtyard);
            AddChoice("East to living area", Buttons.B, IsleOfTheAmazoniansLivingArea);
            AddChoice("North to temple entrance", Buttons.Y, IsleOfTheAmazoniansTempleEntrance);
            AddChoice("South to forum", Buttons.A, IsleOfTheAmazoniansForum);
        }
    
        /// <summary>
        /// The forum at (3,1) has a single exit, north to the temple square, on Y. As in the
        /// armory, A is used for "Speak to girl" only while Amazon3MissionCompleted is absent.
        /// </summary>
        public void IsleOfTheAmazoniansForum(object sender, EventArgs args)
        {
            AddMapPosition(3, 1);
            character = PirateAdventureCharacter.Max;
            UpdateBackground("amazon_interior");
            if(actions.Contains(PirateAdventureAction.IsleOfTheAmazoniansAmazon3MissionCompleted))
            {
                AddText("You are in the forum room of the Amazonian parliament. There are rows and rows of seats benches here, all " +
                        "lined up in front of the main stage.");
            }
            else
            {
                AddText("You are in the forum room of the Amazonian parliament. There are rows and rows of seats benches here, all " +
                        "lined up in front of the main stage. There's a dejected girl here sat on one of the benches.");
                AddChoice("Speak to girl", Buttons.A, IsleOfTheAmazoniansForumSpeakToGirl);
            }
            AddChoice("North to temple square", Buttons.Y, IsleOfTheAmazoniansTempleSquare);
        }
    
        /// <summary>
        /// The Amazon3 quest dialogue. InProgress is added before the opening voice rather than
        /// after, but both happen in the same branch, so the effect is the same. FoundSnakeskinBag
        /// unlocks "Give her bag".
        /// </summary>
        public void IsleOfTheAmazoniansForumSpeakToGirl(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.PortSpiceFlirtyMerchant;
            if(actions.Contains(PirateAdventureAction.IsleOfTheAmazoniansAmazon3MissionInProgress))
            {
                PlayVoice("Amazon3_ongoing");
                AddText("I have a debate coming up soon... if only I could organize my notes...");
            }
            else
            {
                AddAction(PirateAdventureAction.IsleOfTheAmazoniansAmazon3MissionInProgress);
                PlayVoice("Amazon3_opening");
                AddText("I am a keen debater in this forum, but I only wish I had a fashionable bag in which to carry all my notes. Can you get me one? I will make it worth your while...");
            }
            if(actions.Contains(PirateAdventureAction.FoundSnakeskinBag))
            {
                AddChoice("Give her bag", Buttons.Y, IsleOfTheAmazoniansForumSpeakToGirlSuccess);
            }
            AddChoice("Continue", Buttons.A, IsleOfTheAmazoniansForum);
        }
    
        /// <summary>
        /// Completes Amazon3. It sets MissionCompleted and FoundAmazonIslandCombination3, and
        /// removes InProgress and the bag. The forum then drops the girl on its next build.
        /// </summary>
        public void IsleOfTheAmazoniansForumSpeakToGirlSuccess(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.PortSpiceFlirtyMerchant;
            AddAction(PirateAdventureAction.IsleOfTheAmazoniansAmazon3MissionCompleted);
            AddAction(PirateAdventureAction.FoundAmazonIslandCombination3);
            RemoveAction(PirateAdventureAction.IsleOfTheAmazoniansAmazon3MissionInProgress);
            RemoveAction(PirateAdventureAction.FoundSnakeskinBag);
            PlayVoice("Amazon3_success");
            AddText("Fabulous! just what I need for all my sessions in the forum. Here, take this safe combination piece as a reward. You are very generous, for a man. Do look me up if you ever become rich!");
            AddChoice("Continue", Buttons.A, IsleOfTheAmazoniansForum);
        }
    
        /// <summary>
        /// The temple entrance at (3,3) begins the north column up to the summit. It sets the
        /// "amazon_temple" background, which the steps and summit handlers do not set.
        /// </summary>
        public void IsleOfTheAmazoniansTempleEntrance(object sender, EventArgs args)
        {
            AddMapPosition(3, 3);
            UpdateBackground("amazon_temple");
            character = PirateAdventureCharacter.Max;
            AddText("You are at the entrance to the main temple. The temple has hundreds of wide steps which lead all the way up to the summit. The polished white marble of the temple glistens in the sun.");
            AddChoice("Climb temple steps", Buttons.Y, IsleOfTheAmazoniansTempleSteps);
            AddChoice("South to temple square", Buttons.A, IsleOfTheAmazoniansTempleSquare);
        }
    
        /// <summary>
        /// The steps at (3,4) are a corridor with two choices only: up to the summit on Y and down
        /// to the entrance on A.
        /// </summary>
        public void IsleOfTheAmazoniansTempleSteps(object sender, EventArgs args)
        {
            AddMapPosition(3, 4);
            character = PirateAdventureCharacter.Max;
            AddText("You are on the steps of the temple. Steps stretch above you to the summit and below you to the temple entrance.");
            AddChoice("Ascend to temple summit", Buttons.Y, IsleOfTheAmazoniansTempleSummit);
            AddChoice("South to temple entrance", Buttons.A, IsleOfTheAmazoniansTempleEntrance);
        }

        /// <summary>
        /// The summit at (3,5) checks FoundMirrorPieceIsleOfTheAmazonians, not the dials mission
        /// flags. Once the piece is awarded, the door is described as open and "Examine dials" is
        /// removed, so the combination cannot be tried again.
        /// </summary>
        public void IsleOfTheAmazoniansTempleSummit(object sender, EventArgs args)
        {
            AddMapPosition(3, 5);
            character = PirateAdventureCharacter.Max;
            if(actions.Contains(PirateAdventureAction.FoundMirrorPieceIsleOfTheAmazonians))
            {
                AddText("You are at the temple summit, with commanding views of the city of Amazonia. There's a statue here, the base of which has an open door in it.");
            }
            else
            {
                AddText("You are at the temple summit, with commanding views of the city of Amazonia. There's a statue here, the base of which has a door with dials set into it.");
                AddChoice("Examine dials", Buttons.X, IsleOfTheAmazoniansTempleSummitExamineDials);
            }
            AddChoice("Examine statue", Buttons.B, IsleOfTheAmazoniansTempleSummitExamineStatue);
            AddChoice("Descend temple steps", Buttons.A, IsleOfTheAmazoniansTempleSteps);
        }
    
        /// <summary>
        /// Statue scene that can chain to a second description through "Look closer" on Y. Both
        /// scenes return to the summit, and neither changes `actions`.
        /// </summary>
        public void IsleOfTheAmazoniansTempleSummitExamineStatue(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.Max;
            PlayVoice("ThatsVeryImpressive");
            AddText("The inscription at the foot of the statue says \"Perfect Man\". " +
                "The figure is of a man who looks as though he is involved in housework. The figure is naked, which makes you feel even more inadequate.");
            AddChoice("Look closer", Buttons.Y, IsleOfTheAmazoniansTempleSummitExamineStatue2);
            AddChoice("Continue", Buttons.A, IsleOfTheAmazoniansTempleSummit);
        }

        /// <summary>
        /// The second statue page. It is reachable only from the first statue scene and leads
        /// straight back to the summit.
        /// </summary>
        public void IsleOfTheAmazoniansTempleSummitExamineStatue2(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.Max;
            AddText("You begin to realize why there are no men living on this island. When it comes to men, the Amazonians have set their sights impossibly high!");
            AddChoice("Continue", Buttons.A, IsleOfTheAmazoniansTempleSummit);
        }
        /// <summary>
        /// A middle step between the summit and the combination attempt. It offers "Try
        /// combination" on Y and does not read any flag itself.
        /// </summary>
        public void IsleOfTheAmazoniansTempleSummitExamineDials(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.Max;
            AddText("The dials in the statue look like a combination of some kind. Perhaps they open the door to reveal a treasure?");
            AddChoice("Try combination", Buttons.Y, IsleOfTheAmazoniansTempleSummitExamineDialsTryCombination);
            AddChoice("Continue", Buttons.A, IsleOfTheAmazoniansTempleSummit);
        }
    
        /// <summary>
        /// Opens the statue only when all five MissionCompleted flags are present. The
        /// FoundAmazonIslandCombination flags granted by the girls are not consulted here. Example:
        /// with Amazon1 to Amazon4 done but Amazon5 still missing, the &amp;&amp; chain is false,
        /// so the else branch runs and the door stays shut.
        /// </summary>
        public void IsleOfTheAmazoniansTempleSummitExamineDialsTryCombination(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.Max;
            if(actions.Contains(PirateAdventureAction.IsleOfTheAmazoniansAmazon1MissionCompleted) && 
                actions.Contains(PirateAdventureAction.IsleOfTheAmazoniansAmazon2MissionCompleted) &&
                actions.Contains(PirateAdventureAction.IsleOfTheAmazoniansAmazon3MissionCompleted) &&
                actions.Contains(PirateAdventureAction.IsleOfTheAmazoniansAmazon4MissionCompleted) &&
                actions.Contains(PirateAdventureAction.IsleOfTheAmazoniansAmazon5MissionCompleted))
            {
                // On success the dials mission moves from InProgress to Completed, and the
                // mirror-piece flag is added. That flag is what the summit checks to hide the
                // dials. The sound goes straight through GameBase.ptr.AudioManager rather than
                // through PlayVoice.
                AddAction(PirateAdventureAction.IsleOfTheAmazoniansDialsMissionCompleted);
                RemoveAction(PirateAdventureAction.IsleOfTheAmazoniansDialsMissionInProgress);
                AddAction(PirateAdventureAction.FoundMirrorPieceIsleOfTheAmazonians);
                AddText("Using the five numbers you got from the girls, you turn the dials carefully. There's a satisfying click and the door flips open to reveal a piece of the magical mirror!");
                GameBase.ptr.AudioManager.PlaySound(foundMirrorPieceSound);
            }
            else
            {
                // Each failed attempt adds DialsMissionInProgress and plays "DamnAndBlast". The
                // success branch later removes that flag.
                AddAction(PirateAdventureAction.IsleOfTheAmazoniansDialsMissionInProgress);
                PlayVoice("DamnAndBlast");
                AddText("There are five dials in the door, so you will need five combination numbers to open it. Maybe if you speak to any Amazonians you find they might divulge the combination...");
            }
            AddChoice("Continue", Buttons.A, IsleOfTheAmazoniansTempleSummit);
        }
    
        /// <summary>
        /// The living area at (4,2) is the compound hub reached from the temple square. It leads
        /// west back to the square, east to the sleeping quarters, north to the dressing rooms
        /// (4,3) and south to the dining room (4,1).
        /// </summary>
        public void IsleOfTheAmazoniansLivingArea(object sender, EventArgs args)
        {
            AddMapPosition(4, 2);
            UpdateBackground("amazon_living_area_2");
            character = PirateAdventureCharacter.Max;
            AddText("You are in the main living area in the guards compound. The women here are regarding you with a curious mixture of interest and indignance. Doors lead off in all directions.");
            AddChoice("West to temple square", Buttons.X, IsleOfTheAmazoniansTempleSquare);
            AddChoice("East to sleep quarters", Buttons.B, IsleOfTheAmazoniansSleepingQuarters1);
            AddChoice("North to dressing rooms", Buttons.Y, IsleOfTheAmazoniansDressingRooms);
            AddChoice("South to dining room", Buttons.A, IsleOfTheAmazoniansDiningRoom);
        }
    
        /// <summary>
        /// The dining room at (4,1) has three look-or-act choices and only one exit, north to the
        /// living area on Y. A is used for examining the candlesticks.
        /// </summary>
        public void IsleOfTheAmazoniansDiningRoom(object sender, EventArgs args)
        {
            AddMapPosition(4, 1);
            character = PirateAdventureCharacter.Max;
            UpdateBackground("amazon_dining_room");
            AddText("You're in the main dining area in the guards compound. A very long table dominates the room which is set with expensive-looking candlesticks and bowls of food. There's nobody here.");
            AddChoice("Order food", Buttons.X, IsleOfTheAmazoniansDiningRoomOrderFood);
            AddChoice("Examine food", Buttons.B, IsleOfTheAmazoniansDiningRoomExamineFood);
            AddChoice("North to living area", Buttons.Y, IsleOfTheAmazoniansLivingArea);
            AddChoice("Examine candlesticks", Buttons.A, IsleOfTheAmazoniansDiningRoomExamineCandlesticks);
        }
    
        /// <summary>
        /// Ordering food always fails. No flag is read or set, and Continue returns to the dining
        /// room.
        /// </summary>
        public void IsleOfTheAmazoniansDiningRoomOrderFood(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.Max;
            AddText("You take a seat before ringing a little bell. An amazonian in waitress uniform appears. She gives you a disgusted look before leaving. In Amazonia it is the height of rudeness for men to expect to be served by a woman!");
            AddChoice("Continue", Buttons.A, IsleOfTheAmazoniansDiningRoom);
        }
    
        /// <summary>
        /// Describes the food bowls. This is text only and does not change state.
        /// </summary>
        public void IsleOfTheAmazoniansDiningRoomExamineFood(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.Max;
            AddText("The bowls are filled with all kinds of fruit; apples, pears, bananas and the like. There are goblets and vases but they contain nothing but drinking fresh water. How disgustingly healthy!");
            AddChoice("Continue", Buttons.A, IsleOfTheAmazoniansDiningRoom);
        }
    
        /// <summary>
        /// Describes the candlesticks, but no take action or flag exists for them. They cannot be
        /// collected here.
        /// </summary>
        public void IsleOfTheAmazoniansDiningRoomExamineCandlesticks(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.Max;
            AddText("The candlesticks are heavy and made of solid silver. They are made to hold a single candle each. Naturally the first thought in your head is how you would steal it. Unfortunately shoving it down the front of your trousers will fool nobody.");
            AddChoice("Continue", Buttons.A, IsleOfTheAmazoniansDiningRoom);
        }
    
        /// <summary>
        /// The dressing rooms at (4,3) follow the room-gating pattern for the Amazon4 quest. While
        /// Amazon4MissionCompleted is unset, Y leads to that girl's dialogue. Its completion is one
        /// of the five flags the summit dials require.
        /// </summary>
        public void IsleOfTheAmazoniansDressingRooms(object sender, EventArgs args)
        {
            AddMapPosition(4, 3);
            character = PirateAdventureCharacter.Max;
            UpdateBackground("amazon_living_area_2");
            if(actions.Contains(PirateAdventureAction.IsleOfTheAmazoniansAmazon4MissionCompleted))
            {
                AddText("You are in the dressing room. There are huge wardrobes here, all full of different kinds of clothes.");
            }
            else
            {
                AddText("You are in the dressing room. There are huge wardrobes here, all full of different kinds of clothes. There's a girl here.");
                AddChoice("Speak to girl", Buttons.Y, IsleOfTheAmazoniansDressingRoomsSpeakToGirl);
            }
            AddChoice("Examine wardrobes", Buttons.X, IsleOfTheAmazoniansDressingRoomsExamineWardrobe);
            AddChoice("East to bathing area", Buttons.B, IsleOfTheAmazoniansBathingArea);
            AddChoice("South to living area", Buttons.A, IsleOfTheAmazoniansLivingArea);
        }
    }
}
