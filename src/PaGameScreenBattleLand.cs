/*
 * Runs a turn-based land battle as a popup over a parent PaGameScreen, whose battle list,
 * combatant table, crew and gold stats and battleOutcome it reads and changes. The constructor
 * picks the battle and the two combatants, then calls AdvanceTurn, which shows the current story
 * text and offers choice buttons. Each choice handler computes casualties with UpdateCasualties,
 * builds the round's text with UpdateText (or sets it directly) and calls AdvanceTurn again.
 * AdvanceTurn then either offers the next set of choices or records Win or Loss and shows a single
 * button whose handler, BackToGame, closes the screen.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using _Core;

namespace _Game
{
    class PaGameScreenBattleLand : GameScreen
    {
        /// <summary>
        /// Holds the background sprite and the strength label, which stay on screen for the whole
        /// battle.
        /// </summary>
        EntityManager entityManager = new EntityManager();
        /// <summary>
        /// Holds the choice buttons and their parchment backings; HandleInput passes input only to
        /// this manager.
        /// </summary>
        EntityManager entityManagerChoices = new EntityManager();
        /// <summary>
        /// Holds the narrative text entity, which AddText replaces each turn.
        /// </summary>
        EntityManager entityManagerText = new EntityManager();
        Color ColorText = Color.Black;
        /// <summary>
        /// Label showing both sides' strengths, rewritten by UpdateEntityStats at the start of
        /// every AdvanceTurn.
        /// </summary>
        Entity entityCombatantsStrength;
        /// <summary>
        /// Written by UpdateCasualties and read by UpdateText. Stored as floats but always holding
        /// truncated whole numbers.
        /// </summary>
        float ourCasualties;
        float theirCasualties;
        PaGameScreen gameScreen;
        /// <summary>
        /// Narrative for the next AdvanceTurn. UpdateText and Withdraw overwrite it; the defeat and
        /// victory branches of AdvanceTurn append outcome sentences to it.
        /// </summary>
        string text = string.Empty;
        /// <summary>
        /// Counts AdvanceTurn calls. It is 0 during the constructor's call, which is what lets
        /// AdvanceTurn offer the opening-only choices.
        /// </summary>
        int turn;
        bool haveFoughtBefore;

        Battle battle;
        Combatant combatantPlayer;
        Combatant combatantEnemy;

        public PaGameScreenBattleLand(PaGameScreen _gameScreen)
        {
            gameScreen = _gameScreen;
            battle = gameScreen.battles[(int)gameScreen.battleEnemy];
            // The battle counts as fought before when its strength no longer equals its default,
            // meaning an earlier visit reduced it. This decides between Charge and Sneak attack on
            // the opening turn.
            haveFoughtBefore = battle.strength != battle.defaultStrength ? true : false;
            // Entry 0 of the combatant table is the player's side; the enemy's entry is indexed by
            // the battle's type.
            combatantPlayer = gameScreen.combatantDB[0];
            combatantEnemy = gameScreen.combatantDB[(int)battle.type];

            Entity entity;
            entity = EntityFactory.CreateSprite("background", GameBase.ptr.TextureManager.Get("textures/ui/skull_crossbones"));
            entity.FadeIn();
            entityManager.Add(entity);
            text = battle.introText;
            // Shows the intro text at the top. The AdvanceTurn call below passes the same text to
            // AddText, which fades this entity out through RemoveText and shows the text again in
            // the large central position.
            entity = EntityFactory.CreateText("temp", FontType.SpookyMedium, Temp.Vector2(Resolution.WidthHalf, Resolution.SafeAreaYOffset + 20), text, ColorText);
            entityManagerText.Add(entity);
            entityCombatantsStrength = EntityFactory.CreateText("entityCombatantsStrength", FontType.SpookyMedium, Temp.Vector2(Resolution.SafeAreaXOffset + 500, Resolution.SafeAreaYOffset + 20), "0", ColorText, Vector2.Zero, TextProperties.Right);
            entityCombatantsStrength.FadeIn();
            entityManager.Add(entityCombatantsStrength);

            // Max is neither Loss nor Win, so the first AdvanceTurn skips the Loss branch. It is
            // also the value left on the parent screen if the screen closes before a result is
            // set.
            gameScreen.battleOutcome = BattleOutcome.Max;
            AdvanceTurn();
            // Picks one of the numbered battle sound effects by appending a random index to the
            // path.
            GameBase.ptr.AudioManager.PlaySound("audio/sfx/battle_" + GameBase.ptr.Rand.GetInt(3).ToString());
        }

        /// <summary>
        /// Fades out every narrative entity and also strips the choice buttons, so a new text never
        /// appears beside old choices. The text entities are left in the manager to finish fading
        /// rather than being cleared here.
        /// </summary>
        void RemoveText()
        {
            if (entityManagerText.Count > 0)
            {
                foreach (Entity entity in entityManagerText)
                    entity.FadeAndDie();
                foreach (Entity entity in entityManagerChoices)
                    entity.RemoveEventHandler();
                entityManagerChoices.Clear();
            }
        }

        /// <summary>
        /// Event handlers are detached before the clear, so a button that is still referenced
        /// elsewhere cannot fire a stale choice into a later turn.
        /// </summary>
        void RemoveChoices()
        {
            if (entityManagerChoices.Count > 0)
            {
                foreach (Entity entity in entityManagerChoices)
                    entity.RemoveEventHandler();
                entityManagerChoices.Clear();
            }
        }

        void AddText(string text)
        {
            // When RemoveText has already stripped the choices, this RemoveChoices call finds the
            // manager empty and does nothing.
            RemoveText();
            RemoveChoices();
            // Breaks the text into lines at a wrap width of 55, so the long accumulated round text
            // fits in the central area.
            text = StringHelper.Wrap(text, 55);
            Vector2 position = new Vector2(Resolution.WidthHalf, 300);
            Entity entity = EntityFactory.CreateText("text", FontType.SpookyLarge, position, text, ColorText, Vector2.Zero, TextProperties.Right);
            entity.FadeIn();
            entityManagerText.Add(entity);
        }

        /// <summary>
        /// Hover handler added by the sound overload of AddChoice. It plays the sound path carried
        /// in the EventArgs&lt;string&gt;, but only while no other sound is playing, so moving
        /// quickly across buttons does not stack sounds.
        /// </summary>
        public void PlayASound(object sender, EventArgs args)
        {
            if(!GameBase.ptr.AudioManager.IsPlayingAnySound())
            {
                EventArgs<string> args2 = (object)args as EventArgs<string>;
                GameBase.ptr.AudioManager.PlaySound(args2.Val);
            }
        }

        /// <summary>
        /// Same as the overload below, plus a hover sound passed through PlayASound.
        /// </summary>
        Entity AddChoice(string text, Buttons button, EventHandler eventHandler, string sound)
        {
            Entity e = AddChoice(text, button, eventHandler);
            EventArgs<string> ea = new EventArgs<string>(sound);
            e.AddEvent(Event.MouseHooverOn, PlayASound, ea);
            return e;
        }

        /// <summary>
        /// Maps each pad button to a keyboard key and a screen slot: A to Down (bottom,
        /// centre-left), Y to Up (100 pixels higher), X to Left (left edge, 50 up) and B to Right
        /// (right edge, 50 up). Any other button keeps key A at position zero.
        /// </summary>
        Entity AddChoice(string text, Buttons button, EventHandler eventHandler)
        {
            Keys key = Keys.A;
            int y = Resolution.Height - (Resolution.SafeAreaYOffset + 50);
            Vector2 position = Vector2.Zero;

            switch(button)
            {
                case Buttons.A:
                    key = Keys.Down;
                    position.X = Resolution.WidthHalf - 100;
                    position.Y = y;
                    break;
                case Buttons.Y:
                    key = Keys.Up;
                    position.X = Resolution.WidthHalf - 100;
                    position.Y = y - 100;
                    break;
                case Buttons.X:
                    key = Keys.Left;
                    position.X = Resolution.SafeAreaXOffset + 75;
                    position.Y = y - 50;
                    break;
                case Buttons.B:
                    key = Keys.Right;
                    position.X = Resolution.Width - Resolution.SafeAreaXOffset - 375;
                    position.Y = y - 50;
                    break;
            }
            // The leading spaces shift the label to the right of the position given to the button.
            text = "       " + text;
            Texture2D backTexture = GameBase.ptr.TextureManager.Get("textures/ui/parchment_wide");
            Entity entity = null;
            // The parchment backing sits 10 pixels up and left of the button. It starts fully
            // transparent and fades over 200 to the shared pirate background alpha, with the fade
            // component deleted when it finishes.
            entity = EntityFactory.CreateSprite("text_background", Temp.Vector2(position.X - 10, position.Y - 10));
            entity.Add(new Texture2DComponent(entity, backTexture, Temp.Vector2(6, 7)));
            entity.Alpha = 0;
            entity.Fade(200, UIHelper.PirateBackgroundAlpha, InterpolateComponentOnFinish.Delete);
            entityManagerChoices.Add(entity);

            // The button gets the pad icon for its button, the mapped keyboard key and the
            // choice's event handler.
            entity = EntityFactory.CreateHighlightableUIButton("Choice", GameBase.ptr.ButtonToTextureName(button), Temp.Vector2(position.X - 4, position.Y - 6),
                text, button, key, eventHandler, false, FontType.SpookyMedium, Temp.Vector2(-2, -2));
            entity.UiState = UiState.Highlightable;
            entity.FadeIn(200);
            entityManagerChoices.Add(entity);
            return entity;
        }

        void UpdateEntityStats()
        {
            // Shows the crew stat as the player's strength beside the battle's remaining strength.
            entityCombatantsStrength.SetText("Your strength : " + gameScreen.playerStats[(int)PlayerStatType.Crew].ToString() + ", Enemy strength : " + battle.strength.ToString());
        }

        /// <summary>
        /// Decides the state after each action, with branches checked in order: an outcome already
        /// set to Loss (by Withdraw or Retreat) only shows the text and a Continue button;
        /// otherwise too little crew ends in defeat; otherwise zero enemy strength ends in victory;
        /// otherwise the next round's choices are offered. Because the crew check comes before the
        /// strength check, a round that leaves crew at the minimum and enemy strength at zero still
        /// counts as a loss.
        /// </summary>
        void AdvanceTurn()
        {
            UpdateEntityStats();
            if (BattleOutcome.Loss == gameScreen.battleOutcome)
            {
                AddText(text);
                AddChoice("Continue", Buttons.A, BackToGame);
            }
            else if (gameScreen.playerStats[(int)PlayerStatType.Crew] <= gameScreen.minCrewToFight)
            {
                // On turn 0 the player never had enough crew to start, so the text is replaced
                // with a requirement of minCrewToFight + 1. On later turns a defeat sentence is
                // appended to the round's casualty text instead.
                if (turn == 0)
                {
                    int r = GameBase.ptr.Rand.GetInt(3);
                    switch (r)
                    {
                        case 0: text = "\n\nThere are enemies in this location. Unfortunately you will need at least " + (gameScreen.minCrewToFight + 1).ToString() + " crew to take part in this battle."; break;
                        case 2: text = "\n\nThere are enemies in this location who you must defeat to get past. However you don't have enough crew to fight a battle. You need at least " + (gameScreen.minCrewToFight + 1).ToString() + " men."; break;
                        default: text = "\n\nYou will need to hire at least " + (gameScreen.minCrewToFight + 1).ToString() + " men to fight the enemies here!"; break;
                    }
                }
                else
                {
                    int r = GameBase.ptr.Rand.GetInt(3);
                    switch (r)
                    {
                        case 0: text += " Surrounded by bodies of your dead comrades you have no choice but to flee the battle!"; break;
                        case 1: text += " You have lost! You don't have enough crew to continue the battle, so you are forced to withdraw."; break;
                        default: text += " Too many of your crew have been lost, you have no choice but to retreat!"; break;
                    }
                }
                AddText(text);
                AddChoice("Retreat", Buttons.A, BackToGame);
                gameScreen.battleOutcome = BattleOutcome.Loss;
            }
            else if (battle.strength == 0)
            {
                int r = GameBase.ptr.Rand.GetInt(3);
                switch (r)
                {
                    case 0: text += " The last of your enemies fall to the ground, you have won this battle!"; break;
                    case 1: text += " Your crew handled themselves superbly, the enemy has been slain!"; break;
                    default: text += " The enemy have all been killed. You are victorious!"; break;

                }
                // Only combatants flagged for a gold reward pay out. The bounty is drawn between
                // the parent screen's minimum and maximum, added to the text and credited to the
                // player's gold.
                if (combatantEnemy.goldReward)
                {
                    int bounty = GameBase.ptr.Rand.GetInt(gameScreen.battleGoldRewardMin, gameScreen.battleGoldRewardMax);
                    r = GameBase.ptr.Rand.GetInt(3);
                    switch (r)
                    {
                        case 0: text += " You are rewarded with " + bounty.ToString() + " gold from this battle."; break;
                        case 1: text += " Your men gather " + bounty.ToString() + " gold from the defeated enemies."; break;
                        default: text += " You add " + bounty.ToString() + " to your hoard of gold from this victory."; break;
                    }
                    gameScreen.UpdatePlayerStats(PlayerStatType.Gold, bounty);
                }
                AddText(text);
                AddChoice("Continue", Buttons.A, BackToGame);
                gameScreen.battleOutcome = BattleOutcome.Win;
            }
            else
            {
                AddText(text);
                AddChoice("Use melee weapons", Buttons.X, AttackMelee);
                AddChoice("Use ranged weapons", Buttons.B, AttackRanged);
                // The opening turn offers a one-time first strike (Charge when the battle was
                // fought before, Sneak attack otherwise) and a casualty-free Withdraw. Later turns
                // offer only Retreat, which still costs casualties. Both depend on the battle
                // allowing withdrawal.
                if (turn == 0)
                {
                    if (haveFoughtBefore)
                        AddChoice("Charge!", Buttons.Y, AttackCharge);
                    else
                        AddChoice("Sneak attack", Buttons.Y, AttackSneak);
                    if (battle.canWithdraw)
                        AddChoice("Withdraw", Buttons.A, Withdraw);
                }
                else
                {
                    if (battle.canWithdraw)
                        AddChoice("Retreat", Buttons.A, Retreat);
                }
            }
            turn++;
        }

        /// <summary>
        /// The first multiplier scales the player's losses from the enemy's strength; the second
        /// scales the enemy's losses from the player's crew. Each is first scaled by a random
        /// factor between 0.7 and 1.2. Example with factors of 1.0: strength 10 and 0.5 give 5 crew
        /// lost; crew 20 and 0.3 give 6 enemies lost, leaving strength 4.
        /// </summary>
        private void UpdateCasualties(float ourMultiplier, float theirMultiplier)
        {
            ourMultiplier *= GameBase.ptr.Rand.GetFloat(0.7f, 1.2f);
            theirMultiplier *= GameBase.ptr.Rand.GetFloat(0.7f, 1.2f);

            ourCasualties = (int)(battle.strength * ourMultiplier);
            // Caps losses so the crew never falls below minCrewToFight. Example: crew 8, minimum 5
            // and 5 casualties would leave 3, so casualties become 3 and crew ends at exactly 5.
            // That value meets the <= check in AdvanceTurn and ends the battle in defeat.
            if ((int)(gameScreen.playerStats[(int)PlayerStatType.Crew] - ourCasualties) < gameScreen.minCrewToFight)
            {
                ourCasualties = (float)(gameScreen.playerStats[(int)PlayerStatType.Crew] - gameScreen.minCrewToFight);
            }
            // Uses the crew value from before this round's losses, because the crew stat is only
            // updated further down.
            theirCasualties = (int)(gameScreen.playerStats[(int)PlayerStatType.Crew] * theirMultiplier);
            // Capped at the remaining strength, so the subtraction below cannot take strength
            // below zero through this value.
            if (theirCasualties > battle.strength)
            {
                theirCasualties = battle.strength;
            }
            gameScreen.UpdatePlayerStats(PlayerStatType.Crew, (int)-ourCasualties);
            battle.strength -= (int)theirCasualties;

            if (battle.strength < 0)
                battle.strength = 0;

        }

        /// <summary>
        /// Replaces the narrative with the action's opening line, a blank line, then one randomly
        /// worded sentence each for the player's and the enemy's losses. The wording is chosen for
        /// zero, one or many casualties.
        /// </summary>
        private void UpdateText(string str)
        {
            text = (str + "\n\n");
            if ((int)this.ourCasualties == 0)
            {
                int r = GameBase.ptr.Rand.GetInt(3);
                switch (r)
                {
                    case 0: text += "None of your crew die during the attack."; break;
                    case 1: text += "All of your men survive this round of battle."; break;
                    default: text += "You suffer no casualties during the fighting."; break;
                }
            }
            else if (1 == (int)this.ourCasualties)
            {
                int r = GameBase.ptr.Rand.GetInt(3);
                switch (r)
                {
                    case 0: text += "You suffer a single casualty during the fighting."; break;
                    case 1: text += "One of your men falls during the battle."; break;
                    default: text += "Just one of your men is killed this round."; break;
                }
            }
            else
            {
                int r = GameBase.ptr.Rand.GetInt(3);
                switch(r)
                {
                    case 0: text += "You suffer " + ((int)this.ourCasualties).ToString() + " casualties in the fighting."; break;
                    case 1: text += ((int)this.ourCasualties).ToString() + " of your crew die in the fighting."; break;
                    default: text+= "This round you lose " + ((int)this.ourCasualties).ToString() + " of your crew."; break;
                }
                
            }
            // When no enemy died, the sentence is followed by a note for each of the enemy's
            // defence values that is zero, and the method returns early so the many-casualties
            // wording is skipped.
            if ((int)this.theirCasualties == 0)
            {
                int r = GameBase.ptr.Rand.GetInt(3);
                switch (r)
                {
                    case 0: text += " None of the enemy die during the attack."; break;
                    case 1: text += " All of the enemy survive this round of battle."; break;
                    default: text += " The enemy suffer no casualties during the fighting."; break;
                }
                if (0.0f == combatantEnemy.defenceMelee)
                {
                    text += " They are immune to melee weapons!";
                }
                if (0.0f == combatantEnemy.defenceRanged)
                {
                    text += " They are immune to ranged weapons!";
                }
                return;
            }
            if (1 == (int)this.theirCasualties)
            {
                int r = GameBase.ptr.Rand.GetInt(3);
                switch (r)
                {
                    case 0: text += " The enemy suffer a single casualty during the fighting."; break;
                    case 1: text += " One of the enemy falls during the battle."; break;
                    default: text += " Just one of the enemy is slain during the fighting."; break;
                }
                return;
            }
            switch (GameBase.ptr.Rand.GetInt(3))
            {
                case 0:
                    text += " The enemy suffer " + ((int)this.theirCasualties).ToString() + " casualties in the fighting.";
                    break;
                case 1:
                    text += " " + ((int)this.theirCasualties).ToString() + " of the enemy number die in the fighting.";
                    break;
                default:
                    text += " This round you kill " + ((int)this.theirCasualties).ToString() + " of the enemy.";
                    break;
            }
        }

        public void AttackMelee(object sender, EventArgs args)
        {
            // Passes the enemy's melee defence as the player-loss multiplier and the player's
            // melee attack as the enemy-loss multiplier.
            UpdateCasualties(combatantEnemy.defenceMelee, combatantPlayer.attackMelee);
            int r = GameBase.ptr.Rand.GetInt(3);
            switch (r)
            {
                case 0: UpdateText("Your crew rely on their swords and cutlasses to fight!"); break;
                case 1: UpdateText("Your men attack with swords and melee weapons!"); break;
                default: UpdateText("Close quarter weapons are used to fight with the enemy!"); break;
            }
            AdvanceTurn();
        }

        public void AttackRanged(object sender, EventArgs args)
        {
            UpdateCasualties(combatantEnemy.defenceRanged, combatantPlayer.attackRanged);
            int r = GameBase.ptr.Rand.GetInt(3);
            switch (r)
            {
                case 0: UpdateText("Ranged weapons are used by your fighting men!"); break;
                case 1: UpdateText("Your crew fire a ranged volley with their weapons!"); break;
                default: UpdateText("Your men attack with muskets and pistols!"); break;
            }
            AdvanceTurn();
        }

        /// <summary>
        /// Offered only on the opening turn of a battle fought before. It uses melee values with
        /// the player's losses scaled by 0.8 and the enemy's by 1.2.
        /// </summary>
        public void AttackCharge(object sender, EventArgs args) // unique to fights you've had before
        {
            UpdateCasualties(combatantEnemy.defenceMelee*0.8f, combatantPlayer.attackMelee*1.2f);
            UpdateText("Your men charge the enemy!");
            AdvanceTurn();
        }

        /// <summary>
        /// Offered only on the opening turn of a battle not yet fought. It is the strongest
        /// opening: the player's losses are scaled by 0.4 and the enemy's by 1.6.
        /// </summary>
        public void AttackSneak(object sender, EventArgs args) // unique to unexplored battles
        {
            UpdateCasualties(combatantEnemy.defenceMelee*0.4f, combatantPlayer.attackMelee*1.6f);
            UpdateText("Your men sneak up on the enemy before attacking ...");
            AdvanceTurn();
        }

        /// <summary>
        /// Leaves without casualties. Setting Loss before AdvanceTurn sends it to the branch that
        /// only shows this text and a Continue button.
        /// </summary>
        public void Withdraw(object sender, EventArgs args)
        {
            int r = GameBase.ptr.Rand.GetInt(3);
            switch (r)
            {
                case 0: text = "This is one battle you will leave for another time ..."; break;
                case 1: text = "You order your crew to pull back without engaging the enemy ..."; break;
                default: text = "You decide to avoid battle entirely and instruct your men to withdraw ..."; break;
            }
            gameScreen.battleOutcome = BattleOutcome.Loss;
            AdvanceTurn();
        }

        /// <summary>
        /// Retreating mid-battle still costs a round of ranged fire, with the player's loss
        /// multiplier doubled and the enemy's halved, and it always ends as a Loss even if the
        /// enemy was wiped out.
        /// </summary>
        public void Retreat(object sender, EventArgs args)
        {
            UpdateCasualties(combatantEnemy.defenceRanged*2, combatantPlayer.attackRanged*0.5f);
            int r = GameBase.ptr.Rand.GetInt(3);
            switch (r)
            {
                case 0: UpdateText("It's time to run for it!"); break;
                case 1: UpdateText("You shout to your men to disengage from the fighting."); break;
                default: UpdateText("Your instruct your men retreat from the battle."); break;
            }
            gameScreen.battleOutcome = BattleOutcome.Loss;
            AdvanceTurn();
        }


        public override void LoadContent()
        {
            base.LoadContent();
        }

        /// <summary>
        /// Flags the screen for removal. The result the player sees afterwards is the battleOutcome
        /// already written to the parent screen.
        /// </summary>
        void BackToGame(object sender, EventArgs e)
        {
            deleteMe = true;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            entityManager.Update(gameTime);
            entityManagerText.Update(gameTime);
            entityManagerChoices.Update(gameTime);
            // The parent screen's resource display is updated and drawn here too, so it stays live
            // and appears on top of the battle popup.
            gameScreen.entityManagerResources.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
            entityManager.Draw(spriteBatch);
            entityManagerText.Draw(spriteBatch);
            entityManagerChoices.Draw(spriteBatch);
            gameScreen.entityManagerResources.Draw(spriteBatch);
        }

        public override bool HandleInput(InputState input)
        {
            // Only the choice buttons receive input. The background and text entities never handle
            // it.
            return entityManagerChoices.HandleInput(input);
        }

        public override ScreenType Type()
        {
            return ScreenType.BattleLand;
        }

        public override bool IsPopup()
        {
            return true;
        }

    }
}
