/*
 * Scene handlers for the Amazonian dressing rooms, sleeping quarters and bathing area. Each
 * handler is an EventHandler that sets the speaker, map cell, background, text and button choices,
 * and each choice names the handler to run next, so play moves from scene to scene through those
 * bindings. Quest progress lives in the shared actions collection: handlers test it with Contains
 * to pick text and choices, and change it with AddAction and RemoveAction. The bracelet hand-over
 * needs FoundGoldenBracelet, which the Castaway Island sand scene adds.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Input;

namespace _Game
{
    partial class PaGameScreen
    {
        /// <summary>
        /// The first talk adds the in-progress flag, so every later talk takes the ongoing branch
        /// and plays the ongoing voice line instead of the opening one.
        /// </summary>
        public void IsleOfTheAmazoniansDressingRoomsSpeakToGirl(System.Object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.IsleOfTheAmazoniansAmazon4;
            if (actions.Contains(PirateAdventureAction.IsleOfTheAmazoniansAmazon4MissionInProgress))
            {
                PlayVoice("Amazon4_ongoing");
                AddText("Lovely golden sparkling things... I can think of nothing else...");
            }
            else
            {
                PlayVoice("Amazon4_opening");
                AddAction(PirateAdventureAction.IsleOfTheAmazoniansAmazon4MissionInProgress);
                AddText("I'm so sad... clothes are one thing but what I really want is a golden bracelet. Can you get one for me?");
            }
            // This check sits outside the if/else above, so a player who picked up the bracelet
            // before ever meeting her is offered the Y hand-over in the same scene as her opening
            // request.
            if (actions.Contains(PirateAdventureAction.FoundGoldenBracelet))
            {
                AddChoice("Give her bracelet", Buttons.Y, new EventHandler(IsleOfTheAmazoniansDressingRoomsSpeakToGirlSuccess));
            }
            AddChoice("Continue", Buttons.A, new EventHandler(IsleOfTheAmazoniansDressingRooms));
        }

        /// <summary>
        /// Completes the bracelet quest: it grants combination 4 and removes both the in-progress
        /// flag and the bracelet. With the bracelet gone, the talk scene no longer offers the give
        /// choice. The Castaway Island beach also tests the completed flag, so removing the
        /// bracelet here does not make it show up in the sand again.
        /// </summary>
        public void IsleOfTheAmazoniansDressingRoomsSpeakToGirlSuccess(System.Object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.IsleOfTheAmazoniansAmazon4;
            AddAction(PirateAdventureAction.IsleOfTheAmazoniansAmazon4MissionCompleted);
            AddAction(PirateAdventureAction.FoundAmazonIslandCombination4);
            RemoveAction(PirateAdventureAction.IsleOfTheAmazoniansAmazon4MissionInProgress);
            RemoveAction(PirateAdventureAction.FoundGoldenBracelet);
            PlayVoice("Amazon4_success");
            AddText("This golden bracelet is just lovely, I am so grateful! Please take the fourth combination to the temple safe as a reward...");
            AddChoice("Continue", Buttons.A, new EventHandler(IsleOfTheAmazoniansDressingRooms));
        }

        public void IsleOfTheAmazoniansDressingRoomsExamineWardrobe(System.Object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.Max;
            AddText("With some degree of guilty pleasure you begin rifling through the wardrobe. Although the Amazonians wear fine clothes, none of the actual garments seem to be very big.");
            AddChoice("Continue", Buttons.A, new EventHandler(IsleOfTheAmazoniansDressingRooms));
        }

        public void IsleOfTheAmazoniansSleepingQuarters1(System.Object sender, EventArgs args)
        {
            // Map cells on this floor: this room is (5, 2), the second sleeping room is (5, 1) and
            // the bathing area is (5, 3), so going north adds 1 to y.
            AddMapPosition(5, 2);
            character = PirateAdventureCharacter.Max;
            UpdateBackground("amazon_bedrooms_1");
            AddText("You are in the sleeping quarters. There are no beds here, just lots of pillows laid round on a large and thick rug. Your imagination begins running wild...");
            AddChoice("West to living area", Buttons.X, new EventHandler(IsleOfTheAmazoniansLivingArea));
            AddChoice("North to bathing area", Buttons.Y, new EventHandler(IsleOfTheAmazoniansBathingArea));
            AddChoice("South to sleeping quarters", Buttons.A, new EventHandler(IsleOfTheAmazoniansSleepingQuarters2));
        }

        /// <summary>
        /// Dead end: the only exit is back north to the first sleeping quarters.
        /// </summary>
        public void IsleOfTheAmazoniansSleepingQuarters2(System.Object sender, EventArgs args)
        {
            AddMapPosition(5, 1);
            character = PirateAdventureCharacter.Max;
            UpdateBackground("amazon_bedrooms_1");
            AddText("You are in the sleeping quarters. The place is empty as it's daytime. You are almost tempted to hide until nightfall just to see what happens...");
            AddChoice("North to sleep quarters", Buttons.Y, new EventHandler(IsleOfTheAmazoniansSleepingQuarters1));
        }

        public void IsleOfTheAmazoniansBathingArea(System.Object sender, EventArgs args)
        {
            AddMapPosition(5, 3);
            UpdateBackground("amazon_baths_3");
            AddText("You are in the bathing area. Unfortunately a couple of soldiers are guarding the entrance. It's a shame, as you can't remember the last time you had a bath.");
            AddChoice("West to dressing rooms", Buttons.X, new EventHandler(IsleOfTheAmazoniansDressingRooms));
            AddChoice("South to sleep quarters", Buttons.A, new EventHandler(IsleOfTheAmazoniansSleepingQuarters1));

            // The lovesick girl's choice disappears for good once the Port Crown sailor mission is
            // completed, and her talk handler below is what sets that flag.
            if (!actions.Contains(PirateAdventureAction.PortCrownLovesickSailorMissionCompleted))
            {
                AddChoice("Speak to lovesick girl", Buttons.Y, new EventHandler(IsleOfTheAmazoniansBathingAreaSpeakToLovesickGirl));
            }
        }

        public void IsleOfTheAmazoniansBathingAreaSpeakToLovesickGirl(System.Object sender, EventArgs args)
        {
            // Delivering the pendant needs the in-progress flag from the sailor's side of the
            // quest. That flag is swapped for the completed one and 150 gold is added, so this
            // branch can run only once, and the Continue back to the bathing area then no longer
            // lists her. Without the flag she only repeats her lament and nothing changes.
            if (actions.Contains(PirateAdventureAction.PortCrownLovesickSailorMissionInProgress))
            {
                RemoveAction(PirateAdventureAction.PortCrownLovesickSailorMissionInProgress);
                AddAction(PirateAdventureAction.PortCrownLovesickSailorMissionCompleted);
                AddAction(PirateAdventureAction.HideFoundPendantLockOfHair);
                UpdatePlayerStats(PlayerStatType.Gold, 150);
                AddText("You give the pendant from the sailor in Port Crown to the girl and her eyes light up. She tells you she recognizes his hair in the pendant. She thanks you profusely, giving you some gold for your effort. Ahh shucks... you are such a matchmaker!");
            }
            else
            {
                AddText("The poor girl is distraught. Her sweetheart is a sailor in the crown navy and she hasn't seen or heard from him in weeks. If only there was some message from him...");
            }
            AddChoice("Continue", Buttons.A, new EventHandler(IsleOfTheAmazoniansBathingArea));
        }
    }
}
