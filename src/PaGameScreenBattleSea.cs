/*
 * Runs a turn-based sea battle popup between the player's ship and a randomly chosen enemy ship.
 * The player's live strength is kept in the parent screen's playerStats. The enemy's hull, crew
 * and cannons are local copies, scaled at random when the screen is built. Each button handler
 * applies one round of losses, rewrites the shared text through UpdateText and then calls
 * AdvanceTurn. AdvanceTurn checks the endings in a fixed order and rebuilds the choice buttons.
 * Every ending offers one button wired to BackToGame, which flags the screen for deletion and
 * stops the music.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using _Core;

namespace _Game
{
	internal class PaGameScreenBattleSea : GameScreen
	{
		#region Members

		/// <summary>
		/// Holds the background and the stat labels, which stay for the whole battle; narration and
		/// buttons live in the two managers below so they can be replaced each turn.
		/// </summary>
		EntityManager			entityManager = new EntityManager();
		/// <summary>
		/// Current buttons and their parchment backgrounds; RemoveChoices empties this whenever
		/// AddText shows new narration.
		/// </summary>
		EntityManager			entityManagerChoices = new EntityManager();
		EntityManager			entityManagerText = new EntityManager();
		Entity					entityOurShipDescription = null;
		Entity					entityTheirShipDescription = null;
		Entity					entityOurCrewStrength = null;
		Entity					entityTheirCrewStrength = null;
		Entity					entityOurHullStrength = null;
		Entity					entityTheirHullStrength = null;
		Entity					entityOurNumCannons = null;
		Entity					entityTheirNumCannons = null;
		/// <summary>
		/// Losses from the latest action, always whole numbers stored as floats; the casualty
		/// methods write them and UpdateText reads them, so a casualty method must run first.
		/// </summary>
		float					ourCasualties = 0.0f;
		float					theirCasualties = 0.0f;
		/// <summary>
		/// The enemy's live stats; the player's live stats are read from and written to
		/// gameScreen.playerStats instead.
		/// </summary>
		int						enemyHullStrength = 0;
		int						enemyCrewStrength = 0;
		int						enemyNumCannons = 0;
		PaGameScreen			gameScreen = null;
		Color					ColorText = Color.Black;
		/// <summary>
		/// Narration buffer shared by all handlers: actions overwrite it through UpdateText, and
		/// AdvanceTurn appends the outcome sentence before showing it.
		/// </summary>
		string					text = string.Empty;
		/// <summary>
		/// Zero only during the AdvanceTurn call from the constructor, because AdvanceTurn
		/// increments it at its end; that first call builds the opening menu.
		/// </summary>
		int						turn = 0;
		/// <summary>
		/// Once set, AdvanceTurn's ordinary branch offers only Continue.
		/// </summary>
		bool					retreat = false;
		bool					canWithdraw = true;
		bool					enemyHasSurrendered = false;
		Ship					shipPlayer = null;
		Ship					shipEnemy = null;

		#endregion ========== Members ==========

		#region Ctor

		public	PaGameScreenBattleSea ( PaGameScreen _gameScreen )
		{	
			gameScreen = _gameScreen;
			

			// The player's ShipType stat is the index into the shared ship table.
			shipPlayer = gameScreen.ships[ gameScreen.playerStats[ ( int ) PlayerStatType.ShipType ] ];
			shipEnemy = gameScreen.ships[ GetRandomEnemyShipType() ];

			// Enemy stats are randomised around the ship template: hull 75-100%, crew 75-120%,
			// cannons 80-110%. For example, a 200-hull template rolled at 0.9 starts at 180; the
			// casts truncate.
			enemyHullStrength = ( int ) ( shipEnemy.hullStrength * GameBase.ptr.Rand.GetFloat( 0.75f, 1.0f ) );
			enemyCrewStrength = ( int ) ( shipEnemy.crew * GameBase.ptr.Rand.GetFloat( 0.75f, 1.2f ) );

			enemyNumCannons = ( int ) ( shipEnemy.numCannons * GameBase.ptr.Rand.GetFloat( 0.8f, 1.1f ) );

			// create background
			Entity entity = EntityFactory.CreateSprite( "background", GameBase.ptr.TextureManager.Get( "textures/ui/skull_crossbones" ) );
			entity.FadeIn();
			entityManager.Add( entity );

			text = "You are in a sea battle";
			// This heading sits in entityManagerText, so the first AddText from AdvanceTurn below
			// fades it out and shows the narration centred instead.
			entity = EntityFactory.CreateText( "temp", FontType.PirateText36, Temp.Vector2( Resolution.WidthHalf, Resolution.SafeAreaYOffset + 80 ), text, ColorText );
			entityManagerText.Add( entity );

			entityOurShipDescription = EntityFactory.CreateText( "entityOurShipDescription", FontType.PirateText36, Temp.Vector2( Resolution.SafeAreaXOffset + 100, Resolution.SafeAreaYOffset + 40 ), GetOurShipDescription(), ColorText );
			entityManager.Add( entityOurShipDescription );

			entityTheirShipDescription = EntityFactory.CreateText( "entityTheirShipDescription", FontType.PirateText36, Temp.Vector2( Resolution.SafeAreaXOffset + 500, Resolution.SafeAreaYOffset + 40 ), GetEnemyShipDescription(), ColorText );
			entityManager.Add( entityTheirShipDescription );

			// The stat labels start as placeholders; AdvanceTurn fills them at once through
			// UpdateEntityStats.
			entityOurCrewStrength = EntityFactory.CreateText( "entityOurCrewStrength", FontType.PirateText36, Temp.Vector2( Resolution.SafeAreaXOffset + 100, Resolution.SafeAreaYOffset + 60 ), "0", ColorText );
			entityManager.Add( entityOurCrewStrength );

			entityTheirCrewStrength = EntityFactory.CreateText( "entityTheirCrewStrength", FontType.PirateText36, Temp.Vector2( Resolution.SafeAreaXOffset + 500, Resolution.SafeAreaYOffset + 60 ), "0", ColorText );
			entityManager.Add( entityTheirCrewStrength );

			entityOurHullStrength = EntityFactory.CreateText( "entityOurHullStrength", FontType.PirateText36, Temp.Vector2( Resolution.SafeAreaXOffset + 100, Resolution.SafeAreaYOffset + 80 ), "0", ColorText );
			entityManager.Add( entityOurHullStrength );

			entityTheirHullStrength = EntityFactory.CreateText( "entityTheirHullStrength", FontType.PirateText36, Temp.Vector2( Resolution.SafeAreaXOffset + 500, Resolution.SafeAreaYOffset + 80 ), "0", ColorText );
			entityManager.Add( entityTheirHullStrength );

			entityOurNumCannons = EntityFactory.CreateText( "entityOurNumCannons", FontType.PirateText36, Temp.Vector2( Resolution.SafeAreaXOffset + 100, Resolution.SafeAreaYOffset + 100 ), "0", ColorText );
			entityManager.Add( entityOurNumCannons );

			entityTheirNumCannons = EntityFactory.CreateText( "entityTheirNumCannons", FontType.PirateText36, Temp.Vector2( Resolution.SafeAreaXOffset + 500, Resolution.SafeAreaYOffset + 100 ), "0", ColorText );
			entityManager.Add( entityTheirNumCannons );

			// Builds the opening menu, or ends the battle at once if the crew is already too small
			// to fight.
			AdvanceTurn();

			GameBase.ptr.AudioManager.PlayMusic( "Volatile Reaction" );
		}

		#endregion Ctor

		#region Methods

		string GetOurShipDescription()
		{
			return shipPlayer.description;
		}

		string GetEnemyShipDescription()
		{
			return shipEnemy.description;
		}

		int GetRandomEnemyShipType()
		{
			// Draws the enemy from GetInt(7), so only that range of ship indexes can be met,
			// whatever the player's ship.
			return GameBase.ptr.Rand.GetInt( 7 );
		}

		void RemoveText()
		{
			// Runs only when narration is showing: it fades those entities, then detaches and
			// drops the current buttons so stale choices cannot fire.
			if( entityManagerText.Count > 0 )
			{
				foreach( Entity entity in entityManagerText )
					entity.FadeAndDie();

				foreach( Entity entity in entityManagerChoices )
					entity.RemoveEventHandler();

				entityManagerChoices.Clear();
			}
		}

		void RemoveChoices()
		{
			if( entityManagerChoices.Count > 0 )
			{
				foreach( Entity entity in entityManagerChoices )
					entity.RemoveEventHandler();

				entityManagerChoices.Clear();
			}
		}

		void AddText( string text )
		{
			RemoveText();
			RemoveChoices();

			// Wraps the narration at 55, then centres it at a fixed height of 350.
			text = StringHelper.Wrap( text, 55 );

			Vector2 pos = new Vector2( Resolution.WidthHalf, 350 );
			Entity entity = EntityFactory.CreateText( "text", FontType.PirateText42, pos, text, ColorText, Vector2.Zero, TextProperties.IsCentre );
			entity.FadeIn();
			entityManagerText.Add( entity );
		}

		public void PlayASound( object sender, EventArgs args )
		{
			// Attached to OnUpdate, so this runs on every update of the choice and starts the
			// sound whenever no other sound is playing; args must carry the sound name as
			// EventArgs<string>.
			if( GameBase.ptr.AudioManager.IsPlayingAnySound() == false )
			{
				EventArgs<string> obj = args as EventArgs<string>;
				GameBase.ptr.AudioManager.PlaySound( obj.Val );
			}
		}

		Entity AddChoice( string text, Buttons button, EventHandler eventHandler, string sound )
		{
			Entity entity = AddChoice( text, button, eventHandler );
			EventArgs<string> args = new EventArgs<string>( sound );
			entity.AddEvent( Event.OnUpdate, PlayASound, args );
			return entity;
		}

		Entity AddChoice( string text, Buttons button, EventHandler eventHandler )
		{
			// Each gamepad button gets a matching arrow key and a slot above the bottom safe area:
			// A at bottom centre, Y 100 higher, X at left and B at right at mid height. Any other
			// button keeps Keys.A at the origin.
			Keys key = Keys.A;
			int yFromBottom = Resolution.Height - ( Resolution.SafeAreaYOffset + 50 );
			Vector2 pos = Vector2.Zero;

			switch( button )
			{
				case Buttons.A:
					key = Keys.Down;
					pos.X = Resolution.WidthHalf - 100;
					pos.Y = yFromBottom;
					break;
				case Buttons.Y:
					key = Keys.Up;
					pos.X = Resolution.WidthHalf - 100;
					pos.Y = yFromBottom - 100;
					break;
				case Buttons.X:
					key = Keys.Left;
					pos.X = Resolution.SafeAreaXOffset + 75;
					pos.Y = yFromBottom - 50;
					break;
				case Buttons.B:
					key = Keys.Right;
					pos.X = Resolution.Width - Resolution.SafeAreaXOffset - 375;
					pos.Y = yFromBottom - 50;
					break;
			}

			// The padding moves the label to the right of the button icon drawn at the same
			// position.
			text = "       " + text;

			Texture2D tex = GameBase.ptr.TextureManager.Get( "textures/ui/parchment_wide" );
			// The parchment sits 10 pixels up and left of the button and fades to
			// PirateBackgroundAlpha over 200. It joins entityManagerChoices, so RemoveChoices
			// clears it together with the button.
			Entity entity = EntityFactory.CreateSprite( "text_background", Temp.Vector2( pos.X - 10, pos.Y - 10 ) );
			entity.Add( new Texture2DComponent( entity, tex, Temp.Vector2( 6, 7 ) ) );
			entity.Alpha = 0.0f;
			entity.Fade( 200, UIHelper.PirateBackgroundAlpha, InterpolateComponentOnFinish.DoNothing );
			entityManagerChoices.Add( entity );

			// Buttons are created already highlighted; the entity returned is the button, not its
			// background.
			entity = EntityFactory.CreateHighlightableUIButton( "Choice", GameBase.ptr.ButtonToTextureName( button ), Temp.Vector2( pos.X - 4, pos.Y - 6 ), text, button, key, eventHandler, false, FontType.PirateText36, Temp.Vector2( -2, -2 ) );
			entity.UiState = UiState.Highlighted;
			entity.FadeIn( 200 );
			entityManagerChoices.Add( entity );

			return entity;
		}

		void UpdateEntityStats()
		{
			entityOurCrewStrength.SetText( "Your crew : " + gameScreen.playerStats[ ( int ) PlayerStatType.Crew ] );
			entityTheirCrewStrength.SetText( "Enemy crew : " + enemyCrewStrength );

			entityOurHullStrength.SetText( "Your hull : " + gameScreen.playerStats[ ( int ) PlayerStatType.ShipHull ] );
			entityTheirHullStrength.SetText( "Enemy hull : " + enemyHullStrength );

			entityOurNumCannons.SetText( "Your cannons : " + gameScreen.playerStats[ ( int ) PlayerStatType.ShipNumCannons ] );
			entityTheirNumCannons.SetText( "Enemy cannons : " + enemyNumCannons );
		}

		void SpoilsOfWar()
		{
			// Gold scales with the enemy ship's type index: (1 + type) × 50-150, truncated. For
			// example, type 2 rolled at 100 gives 300.
			int gold = ( int ) ( ( 1 + ( int ) shipEnemy.type ) * GameBase.ptr.Rand.GetFloat( 50, 150 ) );
			switch( GameBase.ptr.Rand.GetInt( 3 ) )
			{
				case 0:
					text = text + " You are rewarded with " + gold + " gold from the enemy ship.";
					break;
				case 1:
					text = text + " Your men gather " + gold + " gold from the defeated vessel.";
					break;
				default:
					text = text + " You add " + gold + " to your hoard of gold from this victory.";
					break;
			}
			// The gold is credited to the player's stats as well as narrated.
			gameScreen.UpdatePlayerStats( PlayerStatType.Gold, gold );
		}

		void AdvanceTurn()
		{
			// Labels are refreshed first so they show the result of the action just taken.
			UpdateEntityStats();

			// Outcomes are checked in priority order: our hull gone, enemy sunk, our crew too
			// small, enemy surrendered, enemy crew wiped out. Only if none holds does the battle
			// go on. UpdateCasualtiesCannons clamps the enemy hull to 0, so an equality test is
			// enough there.
			if( 0 >= gameScreen.playerStats[ ( int ) PlayerStatType.ShipHull ] )
			{
				int v = GameBase.ptr.Rand.GetInt( 3 );
				switch( v )
				{
					case 0:
						text += " Your ship has been wrecked in the battle!";
						break;
					case 1:
						text += " Your ship cannot take any more. There is a crash as it breaks up and begins sinking!";
						break;
					default:
						text += " The enemy cannonballs have done their work, your ship is now shattered!";
						break;
				}

				AddText( text );
				AddChoice( "Continue", Buttons.A, BackToGame );
			}
			else if( 0 == enemyHullStrength )
			{
				// Sinking the enemy ends the battle without SpoilsOfWar, in line with the no-booty
				// narration.
				int v = GameBase.ptr.Rand.GetInt( 3 );
				switch( v )
				{
					case 0:
						text += " The enemy ship sinks beneath the waves ... there will be no booty from this battle!";
						break;
					case 1:
						text += " The battle is won ... the enemy ship sinks before your eyes.";
						break;
					default:
						text += " The enemy breaks up and sinks quickly, taking all their gold!";
						break;
				}

				AddText( text );
				AddChoice( "Continue", Buttons.A, BackToGame );
			}
			else if( gameScreen.playerStats[ ( int ) PlayerStatType.Crew ] <= gameScreen.minCrewToFight )
			{
				// On the opening call no action has happened yet, so the message replaces the
				// intro text instead of appending. The number shown is minCrewToFight + 1 because
				// the test above is <=.
				if( 0 == turn )
				{
					switch( GameBase.ptr.Rand.GetInt( 3 ) )
					{
						case 0:
							text = " Unfortunately you will need at least " + ( gameScreen.minCrewToFight + 1 ) + " crew to take part in this battle.";
							break;
						case 1:
						default:
							text = " With only a crew of " + gameScreen.playerStats[ ( int ) PlayerStatType.Crew ] + " you will need to hire more men to fight with!";
							break;
						case 2:
							text = " You don't have enough crew to fight a battle. You need at least " + ( gameScreen.minCrewToFight + 1 ) + " men.";
							break;
					}
				}
				else
				{
					switch( GameBase.ptr.Rand.GetInt( 3 ) )
					{
						case 0:
							text += " Surrounded by bodies of your dead comrades you have no choice but to flee the battle!";
							break;
						case 1:
							text += " You have lost! You don't have enough crew to continue the battle, so you are forced to withdraw.";
							break;
						default:
							text += " Too many of your crew have been lost, you have no choice but to retreat!";
							break;
					}
				}

				AddText( text );
				AddChoice( "Retreat", Buttons.A, BackToGame );
			}
			else if( enemyHasSurrendered )
			{
				// Surrender ends the battle, with gold appended to the surrender line that
				// RequestSurrender set.
				SpoilsOfWar();

				AddText( text );
				AddChoice( "Continue", Buttons.A, BackToGame );
			}
			else if( 0 == enemyCrewStrength )
			{
				switch( GameBase.ptr.Rand.GetInt( 3 ) )
				{
					case 0:
						text += " The enemy crew have all been killed!";
						break;
					case 1:
						text += " You leave no man alive on the enemy ship, they are all dead!";
						break;
					default:
						text += " Your crew is victorious, none of the enemy are left standing.";
						break;
				}
				SpoilsOfWar();

				AddText( text );
				AddChoice( "Continue", Buttons.A, BackToGame );
			}
			else
			{
				// The battle goes on: X fires and B boards. Y (surrender) and A (withdraw) appear
				// only in the opening menu; after that A is Retreat.
				AddText( text );
				if( retreat )
					AddChoice( "Continue", Buttons.A, BackToGame );
				else
				{
					AddChoice( "Fire cannons", Buttons.X, AttackCannons );
					AddChoice( "Board enemy ship", Buttons.B, AttackBoard );

					if( 0 == turn )
					{
						AddChoice( "Request their surrender", Buttons.Y, RequestSurrender );

						if( canWithdraw )
							AddChoice( "Withdraw", Buttons.A, Withdraw );
					}
					else if( canWithdraw )
						AddChoice( "Retreat", Buttons.A, Retreat );
				}
			}
			turn++;
		}

		/// <summary>
		/// Boarding repeats exchange rounds until one side is finished, so it ends the fight in one
		/// action. Each side loses about its opponent's crew × 0.85-1.15. Our losses are capped so
		/// that the crew never drops below minCrewToFight, and theirs are capped at their remaining
		/// crew. The loop ends because each pass either empties the enemy or brings our crew down
		/// to the minimum. The casualties left for the narration are the totals of all passes.
		/// </summary>
		void UpdateCasualtiesBoarding()
		{
			float ourTotal = 0, theirTotal = 0;
			do
			{
				// Both sides' losses in a pass come from the strengths at the start of that pass,
				// because our crew is reduced only after theirCasualties is worked out.
				float casualtyMultiplier = GameBase.ptr.Rand.GetFloat( 0.85f, 1.15f );
				ourCasualties = ( int ) ( enemyCrewStrength * casualtyMultiplier );
				// Caps our losses so the crew lands exactly on minCrewToFight. For example, with
				// crew 30 and min 5, a rolled 40 becomes 25.
				if( gameScreen.playerStats[ ( int ) PlayerStatType.Crew ] - ourCasualties < gameScreen.minCrewToFight )
					ourCasualties = gameScreen.playerStats[ ( int ) PlayerStatType.Crew ] - gameScreen.minCrewToFight;

				casualtyMultiplier = GameBase.ptr.Rand.GetFloat( 0.85f, 1.15f );
				theirCasualties = ( int ) ( gameScreen.playerStats[ ( int ) PlayerStatType.Crew ] * casualtyMultiplier );
				if( theirCasualties > enemyCrewStrength )
					theirCasualties = enemyCrewStrength;

				gameScreen.UpdatePlayerStats( PlayerStatType.Crew, -( int ) ( ourCasualties ) );
				enemyCrewStrength -= ( int ) theirCasualties;
				if( enemyCrewStrength < 0 )
					enemyCrewStrength = 0;
				ourTotal += ourCasualties;
				theirTotal += theirCasualties;
			}
			while( ( enemyCrewStrength > 0 ) && ( gameScreen.playerStats[ ( int ) PlayerStatType.Crew ] > gameScreen.minCrewToFight ) );
			ourCasualties = ourTotal;
			theirCasualties = theirTotal;
		}

		void UpdateCasualtiesCannons( float ourCasualtiesMultiplier, float theirCasualtiesMultiplier )
		{
			// Each multiplier is jittered by 0.85-1.15. The callers' base values set who suffers
			// more: 1/1 for an even exchange, 1.2/0.2 for a retreat and 1.2/0.7 for a refused
			// surrender.
			ourCasualtiesMultiplier *= GameBase.ptr.Rand.GetFloat( 0.85f, 1.15f );
			theirCasualtiesMultiplier *= GameBase.ptr.Rand.GetFloat( 0.85f, 1.15f );

			// Our losses are the enemy's cannons times our multiplier, capped as in boarding to
			// keep minCrewToFight. For example, 10 cannons at 1.2 cost 12 crew.
			ourCasualties = ( int ) ( enemyNumCannons * ourCasualtiesMultiplier );
			if( gameScreen.playerStats[ ( int ) PlayerStatType.Crew ] - ourCasualties < gameScreen.minCrewToFight )
				ourCasualties = gameScreen.playerStats[ ( int ) PlayerStatType.Crew ] - gameScreen.minCrewToFight;

			float percentShipDestroyedByRound = 0.25f;
			// Hull damage is a quarter of the ship template's hull per unit of multiplier, not of
			// the current hull. For example, a 200 template at 1.0 loses 50, so about four even
			// rounds wreck a full ship.
			int decreaseHullBy = ( int ) ( percentShipDestroyedByRound * ourCasualtiesMultiplier * shipPlayer.hullStrength );
			gameScreen.UpdatePlayerStats( PlayerStatType.ShipHull, -decreaseHullBy );

			theirCasualties = ( int ) ( gameScreen.playerStats[ ( int ) PlayerStatType.ShipNumCannons ] * theirCasualtiesMultiplier );
			if( theirCasualties > enemyCrewStrength )
				theirCasualties = enemyCrewStrength;

			enemyCrewStrength -= ( int ) theirCasualties;
			if( enemyCrewStrength < 0 )
				enemyCrewStrength = 0;

			// The enemy loses the same quarter of its template hull, so an enemy rolled at 75%
			// hull sinks in about three even rounds. Clamping at 0 lets AdvanceTurn test for
			// exactly 0.
			decreaseHullBy = ( int ) ( percentShipDestroyedByRound * theirCasualtiesMultiplier * shipEnemy.hullStrength );
			enemyHullStrength -= decreaseHullBy;
			if( enemyHullStrength < 0 )
				enemyHullStrength = 0;

			// Our crew loss is applied last; the cap above used the crew as it stood before this
			// round.
			gameScreen.UpdatePlayerStats( PlayerStatType.Crew, -( int ) ( ourCasualties ) );
		}

		/// <summary>
		/// Replaces the narration with the action line, then appends one of three phrasings for our
		/// losses and one for theirs. Each is chosen as none, one or many from the truncated
		/// counts. After boarding these counts are the totals of all passes.
		/// </summary>
		void UpdateText( string str )
		{
			text = str;
			if( 0 == ( int ) ourCasualties )
			{
				switch( GameBase.ptr.Rand.GetInt( 3 ) )
				{
					case 0:
						text += " None of your crew die during the attack.";
						break;
					case 1:
						text += " All of your men survive this round of battle.";
						break;
					default:
						text += " You suffer no casualties during the fighting.";
						break;
				}
			}
			else if( 1 == ( int ) ourCasualties )
			{
				switch( GameBase.ptr.Rand.GetInt( 3 ) )
				{
					case 0:
						text += " You suffer a single casualty during the fighting.";
						break;
					case 1:
						text += " One of your men falls during the battle.";
						break;
					default:
						text += " Just one of your men is killed this round.";
						break;
				}
			}
			else
			{
				switch( GameBase.ptr.Rand.GetInt( 3 ) )
				{
					case 0:
						text += " You suffer " + ( int ) ourCasualties + " casualties in the exchange of fire.";
						break;
					case 1:
						text += " " + ( int ) ourCasualties + " of your crew die in the fighting.";
						break;
					default:
						text += " This round you lose " + ( int ) ourCasualties + " of your crew.";
						break;
				}
			}

			if( 0 == ( int ) theirCasualties )
			{
				switch( GameBase.ptr.Rand.GetInt( 3 ) )
				{
					case 0:
						text += " None of the enemy die during the attack.";
						break;
					case 1:
						text += " All of the enemy survive this round of battle.";
						break;
					default:
						text += " The enemy suffer no casualties during the fighting.";
						break;
				}
			}
			else if( 1 == ( int ) theirCasualties )
			{
				switch( GameBase.ptr.Rand.GetInt( 3 ) )
				{
					case 0:
						text += " The enemy suffer a single casualty during the fighting.";
						break;
					case 1:
						text += " One of the enemy falls during the battle.";
						break;
					default:
						text += " Just one of the enemy is slain during the fighting.";
						break;
				}
			}
			else
			{
				switch( GameBase.ptr.Rand.GetInt( 3 ) )
				{
					case 0:
						text += " The enemy suffer " + ( int ) theirCasualties + " casualties in the fighting.";
						break;
					case 1:
						text += " " + ( int ) theirCasualties + " of the enemy number die in the fighting.";
						break;
					default:
						text += " This round you kill " + ( int ) theirCasualties + " of the enemy.";
						break;
				}
			}
		}

		#endregion Methods

		#region Event handlers

		public void AttackCannons( object sender, EventArgs args )
		{
			// Losses come first so UpdateText can report them; AdvanceTurn then judges the outcome
			// and rebuilds the buttons.
			UpdateCasualtiesCannons( 1, 1 );

			switch( GameBase.ptr.Rand.GetInt( 3 ) )
			{
				case 0:
					UpdateText( "Your crew exchange cannon fire with the enemy ship." );
					break;
				case 1:
					UpdateText( "The air is thick with gunpowder as you exchange fire with the enemy!" );
					break;
				default:
					UpdateText( "Your crew fires upon the enemy, who return fire." );
					break;
			}

			AdvanceTurn();
		}

		public void AttackBoard( object sender, EventArgs args )
		{
			UpdateCasualtiesBoarding();

			switch( GameBase.ptr.Rand.GetInt( 3 ) )
			{
				case 0:
					UpdateText( "You bring your ship alongside the enemy and you and your crew leap across!" );
					break;
				case 1:
					UpdateText( "Your crew swarm over the enemy vessel, taking the fight to them!" );
					break;
				default:
					UpdateText( "Your men leap aboard the enemy ship; there's a fierce battle on their deck!" );
					break;
			}

			AdvanceTurn();
		}

		public void Withdraw( object sender, EventArgs args )
		{
			// Withdrawing causes no losses and adds no casualty lines; with retreat set,
			// AdvanceTurn offers only Continue.
			retreat = true;

			switch( GameBase.ptr.Rand.GetInt( 3 ) )
			{
				case 0:
					text = "This is one battle you will leave for another time.";
					break;
				case 1:
					text = "You order your ship to pull away without engaging the enemy";
					break;
				default:
					text = "You decide to avoid battle entirely and instruct your ship to withdraw ...";
					break;
			}

			AdvanceTurn();
		}

		public void Retreat( object sender, EventArgs args )
		{
			// Retreat takes one parting volley weighted against us (1.2 against 0.2). If that
			// volley wrecks our hull or drops the crew to the minimum, those endings take priority
			// over Continue.
			retreat = true;

			UpdateCasualtiesCannons( 1.2f, 0.2f );

			switch( GameBase.ptr.Rand.GetInt( 3 ) )
			{
				case 0:
					UpdateText( "It's time to run for it!" );
					break;
				case 1:
					UpdateText( "You shout to your men to disengage from the fighting." );
					break;
				default:
					UpdateText( "Your instruct your ship to flee from the battle." );
					break;
			}
			
			AdvanceTurn();
		}

		bool GetEnemyHasSurrendered()
		{
			// Surrender is decided with no randomness: the enemy yields only if we have more than
			// twice its cannons. Against 8 cannons, 17 succeeds and 16 fails.
			return ( enemyNumCannons * 2 < gameScreen.playerStats[ ( int ) PlayerStatType.ShipNumCannons ] );
		}

		public void RequestSurrender( object sender, EventArgs args )
		{
			enemyHasSurrendered = GetEnemyHasSurrendered();
			// On success the text is set directly and AdvanceTurn's surrender branch adds the
			// spoils. On refusal we take a volley weighted 1.2 against 0.7 and the battle goes on.
			if( enemyHasSurrendered )
			{
				switch( GameBase.ptr.Rand.GetInt( 3 ) )
				{
					case 0:
						text = "The captain of the other ship surrenders!";
						break;
					case 1:
						text = "The enemy crew stand down like cowards! They refuse to fight you!";
						break;
					default:
						text = "The other ship lay down their arms, you are free to board them!";
						break;
				}			
			}
			else
			{
				UpdateCasualtiesCannons( 1.2f, 0.7f );
				switch( GameBase.ptr.Rand.GetInt( 3 ) )
				{
					case 0:
						UpdateText( "The other ship responds to your request to surrender with a volley of cannonballs!" );
						break;
					case 1:
						UpdateText( "The enemy replies in the form of a thunderous broadside!" );
						break;
					default:
						UpdateText( "The enemy ship refuses to surrender, and starts firing at you to prove it!" );
						break;
				}
			}

			AdvanceTurn();
		}

		#endregion Event handlers

		#region Overrides

		public override void LoadContent()
		{
			base.LoadContent();
		}

		void BackToGame( object sender, EventArgs e )
		{
			// Sets the inherited deleteMe flag and stops the music started in the constructor.
			deleteMe = true;

			GameBase.ptr.AudioManager.StopMusic();
		}

		public override void Update( GameTime gameTime )
		{
			base.Update( gameTime );

			entityManager.Update( gameTime );
			entityManagerText.Update( gameTime );
			entityManagerChoices.Update( gameTime );
			// Also drives the parent screen's resource entities, so they keep updating while this
			// popup is shown.
			gameScreen.entityManagerResources.Update( gameTime );
		}

		public override void Draw( SpriteBatch spriteBatch )
		{
			base.Draw( spriteBatch );

			entityManager.Draw( spriteBatch );
			entityManagerText.Draw( spriteBatch );
			entityManagerChoices.Draw( spriteBatch );
			// The parent's resource entities are drawn last, after the choices.
			gameScreen.entityManagerResources.Draw( spriteBatch );
		}

		public override bool HandleInput( InputState input )
		{
			// Only the choice buttons receive input, and their result is passed back to the
			// caller.
			return entityManagerChoices.HandleInput( input );
		}

		public override ScreenType Type()
		{
			return ScreenType.BattleSea;
		}

		#endregion Overrides

		public override bool IsPopup()
		{
			return true;
		}
	}
}
