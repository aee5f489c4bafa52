/*
 * Acts as the static networking hub of a multiplayer session. The Master senders turn a local
 * action into a message: one RPC id byte, then the arguments, sent over BlitNet. They skip sending
 * when offline, and most also skip while an incoming RPC is being handled, so replayed actions are
 * not echoed back. Received bytes enter through TryProcessMessage and ProcessMessage, which set
 * CurrentRPC. ParseCommand then reads the fields in the same order the sender wrote them and
 * dispatches to Slave, Interceptor or game objects. Lookups are checked through Guard helpers that
 * set a shared exception flag instead of throwing; each case returns early on it. Update runs
 * every frame to drain queued messages, poll BlitNet and show or close the net pause screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cs.Blit;
using System.IO;
using JalmeVik;
using Microsoft.Xna.Framework;
using System.Diagnostics;

namespace Brawler2D
{
	///---------------------------------------------------------------------------------------------
	/// Static Utility
	///---------------------------------------------------------------------------------------------
	public static class Net
	{
		/// <summary>
		/// Shared failure flag for the message being parsed. The Guard helpers set it,
		/// ProcessMessage clears it before each message, and TryProcessMessage reads it afterwards
		/// to report 1 instead of 0.
		/// </summary>
		public static bool exception = false;
		/// <summary>
		/// Screen sync counters, both zeroed by ResetScreenSyncValues. The Parade counter goes up
		/// by one each time a ParadeStats message with section 2 is received.
		/// </summary>
		public static int numPlayerStatsUpdatedWrapUp = 0;
		public static int numPlayerStatsUpdatedParade = 0;

		/// <summary>
		/// Despite the parameter name, a true argument is the failing case and marks exception. The
		/// flag is only ever set here, never cleared, so it stays set until the next ProcessMessage
		/// resets it.
		/// </summary>
		public static void GuardTrue(bool falseOrDie)
		{
			if (falseOrDie)
			{
				exception = true;
			}
		}

		/// <summary>
		/// Returns its argument unchanged so a lookup can be wrapped inline. A null only sets
		/// exception and does not throw, so the caller must test exception before using the result.
		/// </summary>
		public static T GuardNull<T>(T w)
		{
			if (w == null)
			{
				exception = true;
			}

			return w;
		}

		/// <summary>
		/// Marks exception when the screen manager holds no screen assignable to T. The search is
		/// the same linear scan HasScreen does.
		/// </summary>
		public static void GuardScreen<T>() where T : class
		{
			if (!HasScreen<T>())
			{
				exception = true;
			}
		}

		// ==========================================================================
		#region [ Members ]
		// ==========================================================================
		public static bool pollMessages = false;
		/// <summary>
		/// Holds the id byte of the message being dispatched and is set back to None afterwards.
		/// Master senders test it through isRPC, so work triggered by a received message is not
		/// sent out again.
		/// </summary>
		public static RPC CurrentRPC = RPC.None;
		public static readonly bool SYNCRNG_EVERY_TRANSITION = true;

		/// <summary>
		/// Rebuilt as a new list at the start of each Update. It holds the active players whose
		/// lobby slot reports disconnected during that frame.
		/// </summary>
		public static List<PlayerObj> disconnectedPlayers = new List<PlayerObj>();

		/// <summary>
		/// True only between ProcessMessage reading the id byte and finishing ParseCommand, and in
		/// the catch path of TryProcessMessage until CurrentRPC is reset.
		/// </summary>
		public static bool isRPC
		{
			get
			{
				return CurrentRPC != RPC.None;
			}
		}

		/// <summary>
		/// These shortcuts read through GameController.g_game on every access rather than caching,
		/// so they always follow the current game instance and its managers.
		/// </summary>
		public static GameController g
		{
			get { return GameController.g_game; }
		}
		public static EnemyManager em
		{
			get { return GameController.g_game.EnemyManager; }
		}
		public static PlayerManager pm
		{
			get { return GameController.g_game.PlayerManager; }
		}
		public static BrawlerScreenManager sm
		{
			get { return GameController.g_game.ScreenManager; }
		}
		public static InputSystem2.InputManager im
		{
			get { return GameController.g_game.InputManager; }
		}

		/// <summary>
		/// Raw encoded messages waiting to be parsed on the next Update. Each one is wrapped in a
		/// reader and passed to ProcessMessage with author 0, outside TryProcessMessage's exception
		/// handling.
		/// </summary>
		public static Queue<byte[]> hack_do_next_frame = new Queue<byte[]>();
		/// <summary>
		/// A new Stopwatch is not running, so ElapsedMilliseconds stays 0 until EvaluateTickRate
		/// first calls Restart.
		/// </summary>
		private static Stopwatch stopWatch = new Stopwatch();
		public static float milliseconds = 0;
		/// <summary>
		/// Gates TimeScaleSync messages. While false, received time scale values are dropped.
		/// </summary>
		public static bool AcceptTimeScale = false;
		#endregion [ Members ]

		// ==========================================================================
		#region [ Methods ]
		// ==========================================================================
		public static bool EvaluateTickRate()
		{
			// Samples the elapsed time once per frame, because Update sets milliseconds back to 0
			// after polling. Example: 12 ms elapsed keeps the stopwatch running and returns false;
			// a later reading of 35 ms restarts it and returns true.
			if (milliseconds == 0)
			{
				milliseconds = stopWatch.ElapsedMilliseconds;
			}

			// A reading of 0 means the stopwatch was never started or no full millisecond has
			// passed. Restarting in that case is what starts timing on the first call.
			if (milliseconds > 30 || milliseconds == 0)
			{
				stopWatch.Restart();
			}

			return milliseconds > 30;
		}

		/// <summary>
		/// Zeroes both screen sync counters, for example before a new round of stats exchange.
		/// </summary>
		public static void ResetScreenSyncValues()
		{
			numPlayerStatsUpdatedWrapUp = 0;
			numPlayerStatsUpdatedParade = 0;
		}

		/// <summary>
		/// Runs once per frame with the frame delta. The order matters: disconnects are collected
		/// first, queued messages are replayed, then BlitNet is polled, and only then is the pause
		/// screen state reconciled from the disconnect list.
		/// </summary>
		public static void Update(float delta)
		{
			disconnectedPlayers = new List<PlayerObj>();
			if (pm != null && pm.activePlayerArray != null)
			{
				// Only the first activePlayerArray_count entries are active. Each player index is
				// narrowed to a byte for the lobby query.
				for (int i = 0; i < pm.activePlayerArray_count; ++i)
				{
					if (BlitNet.Lobby.Disconnected((byte)pm.activePlayerArray[i].playerIndex))
					{
						disconnectedPlayers.Add(pm.activePlayerArray[i]);
					}
				}
			}

			// All queued messages are processed before Clear empties the queue, so each one runs
			// exactly once on this frame.
			foreach (var encoded in hack_do_next_frame)
			{
				var message = new System.IO.BinaryReader(new System.IO.MemoryStream(encoded));
				ProcessMessage(0, message);
			}
			hack_do_next_frame.Clear();

			// Because && short-circuits, EvaluateTickRate runs only when pollMessages is set.
			// While polling is off, the stopwatch is neither sampled nor restarted.
			BlitNet.Poll(delta, pollMessages, pollMessages && EvaluateTickRate());
			// Forces EvaluateTickRate to take a fresh stopwatch reading on the next frame instead
			// of reusing this one.
			milliseconds = 0;

			// Opens the net pause screen for the host's controller when anyone is disconnected and
			// no pause screen exists yet. It closes the screen again once the disconnect list
			// comes back empty.
			if (disconnectedPlayers.Count() > 0 && !HasScreen<NetPauseScreen>())
			{
				sm.DisplayScreen(ScreenType.NetPause, pm.hostPlayer.controllerIndex, true);
			}
			else if (disconnectedPlayers.Count() == 0 && HasScreen<NetPauseScreen>())
			{
				Net.GetScreen<NetPauseScreen>().Close(false);
			}
		}

		/// <summary>
		/// Assigns a controller to player slot gpad, but only for slots 0 to 3 that are not yet
		/// active. The gpad &lt; 4 test runs first, so the player lookup is never called with a
		/// larger index. Any other slot is left untouched.
		/// </summary>
		public static void GamepadTake(ulong gpad, SByte controller, ulong peer)
		{
			if (gpad < 4 && !Net.pm.GetPlayerAtPlayerIndex((int)gpad).active)
			{
				PlayerObj tempPlayer = Net.pm.GetPlayerAtPlayerIndex((int)gpad);
				tempPlayer.controllerIndex = controller;

				// When the loadout screen is open, the newly controlled slot is joined right away
				// so it shows up there.
				if (HasScreen<LoadoutScreen>())
				{
					GetScreen<LoadoutScreen>().PremptiveJoinPlayer((int)gpad, controller);
				}
			}
			else
			{
				//else the player does not exist or is already active
			}
		}

		/// <summary>
		/// The explicit Byte cast keeps only the low eight bits of gpad; in the default unchecked
		/// context 260 becomes 4. The resulting player is then made to leave the game.
		/// </summary>
		public static void GamepadDrop(ulong gpad)
		{
			LeaveGameOptionsObj.LeaveGame(GetPlayer((Byte)gpad));
		}
		#endregion [ Methods ]

		///---------------------------------------------------------------------------------------------
		/// MASTER
		///--------------------------------------------------------------------------------------------- 
		#region [ Master ]
		public static class Master
		{
			/// <summary>
			/// Every Master sender writes the RPC id byte first and then its fields. The matching
			/// ParseCommand case must read the same types in the same order, or every later field
			/// shifts. Here the trigger id goes out as a UInt16, and the receiver resolves it with
			/// TriggerObj.Get and runs its callback.
			/// </summary>
			public static void ExecuteTriggerCallback(UInt16 id)
			{
				// This guard means nothing is sent offline, or while handling a received RPC, so a
				// replayed action is not broadcast back.
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.ExecuteTriggerCallback)
					.Put(id)
					.Send();
			}
			/// <summary>
			/// Sends the zone id as UInt16 and the hazard as one byte. The receiver resolves the
			/// zone and maps the byte back through Slave.StartArenaHazard's switch.
			/// </summary>
			public static void StartArenaHazard(UInt16 id, ArenaHazard hazard)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.StartArenaHazard)
					.Put(id)
					.Put((byte)hazard)
					.Send();
			}
			/// <summary>
			/// The end state travels as a single byte. The receiver accepts it only while an
			/// ArenaScreen is present.
			/// </summary>
			public static void RunMissionEnd(ArenaScreen.MissionEndState status)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.RunMissionEnd)
					.Put((byte)status)
					.Send();
			}
			/// <summary>
			/// Enemies are identified by their n_id. The push vector and duration follow in that
			/// order.
			/// </summary>
			public static void NetPushTowardsVector(EnemyObj e, Vector2 delta, float duration)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.NetPushTowardsVector)
					.Put(e.n_id)
					.Put(delta)
					.Put(duration)
					.Send();
			}
			/// <summary>
			/// Carries no payload beyond the id byte. The receiver requires sm.arenaScreen to be
			/// non-null.
			/// </summary>
			public static void SetGoCatPosition()
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.SetGoCatPosition)
					.Send();
			}
			/// <summary>
			/// Unlike most senders, the master branch sends whether or not an RPC is being handled.
			/// Other peers send only to the host, and only when not inside an RPC.
			/// </summary>
			public static void ContextAction(Byte playerIndex, UInt16 contextSensitiveIndex)
			{
				if (!BlitNet.Online) { return; }
				if (BlitNet.Lobby.IsMaster)
				{
					BlitNet.Ordered.Make()
						.Put((byte)RPC.ContextAction)
						.Put(playerIndex)
						.Put(contextSensitiveIndex)
						.Send();
				}
				else
				{
					if (!isRPC)
					{
						BlitNet.Ordered.Make()
							.Put((byte)RPC.ContextAction)
							.Put(playerIndex)
							.Put(contextSensitiveIndex)
							.SendToHost();
					}
				}
			}
			/// <summary>
			/// The transition id is resolved on the receiver with TransitionZone.Get and run
			/// through TransitionZone.ExecuteTransition.
			/// </summary>
			public static void ExecuteTransition(UInt16 id)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.ExecuteTransition)
					.Put(id)
					.Send();
			}
			/// <summary>
			/// Uses the Sequential channel instead of Ordered. Receivers apply the value only while
			/// AcceptTimeScale is true.
			/// </summary>
			public static void TimeScaleSync(Byte i)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Sequential.Make()
					.Put((byte)RPC.TimeScaleSync)
					.Put(i)
					.Send();
			}
			public static void FinishGame()
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.FinishGame)
					.Send();
			}
			/// <summary>
			/// PutClassNullableID allows a null player. The receiver reads it back with
			/// ReadPlayerClassObj and requires the enemy to be an Enemy_Signpost_Basic.
			/// </summary>
			public static void NoDisplaySign(EnemyObj e, PlayerClassObj p, Vector2 impactPt, bool isAppearing)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.NoDisplaySign)
					.Put(e.n_id)
					.PutClassNullableID(p)
					.Put(impactPt)
					.Put(isAppearing)
					.Send();
			}
			/// <summary>
			/// The guard only blocks resending while this same RPC is being handled, so a removal
			/// caused by a different received RPC is still broadcast.
			/// </summary>
			public static void RemoveStatusEffectEnemy(EnemyObj e, Byte effect, bool playSound)
			{
				if (!BlitNet.Online || CurrentRPC == RPC.RemoveStatusEffectEnemy) { return; }
				// The sound flag is packed into the top bit of the effect byte, and the receiver
				// splits it with & 127 and > 127. Example: effect 5 with sound gives 133, which
				// decodes to effect 5 and sound true. Effect values must stay below 128 for this
				// to round-trip.
				BlitNet.Ordered.Make()
					.Put((byte)RPC.RemoveStatusEffectEnemy)
					.Put((Byte)(effect + (playSound ? 128 : 0)))
					.Put(e.n_id)
					.Send();
			}
			/// <summary>
			/// Uses the same top-bit packing as RemoveStatusEffectEnemy, and the same guard on only
			/// its own RPC. The caster may be null and is followed by the duration.
			/// </summary>
			public static void ApplyStatusEffectEnemy(EnemyObj e, CharacterObj c, Byte effect, float duration, bool playSound)
			{
				if (!BlitNet.Online || CurrentRPC == RPC.ApplyStatusEffectEnemy) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.ApplyStatusEffectEnemy)
					.Put((Byte)(effect + (playSound ? 128 : 0)))
					.Put(e.n_id)
					.PutClassNullableID(c)
					.Put(duration)
					.Send();
			}

			public static void GetItemScreenExit()
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.GetItemScreenExit)
					.Send();
			}
			/// <summary>
			/// The fast flag is folded into the player byte by adding 10. Example: player 2 fast is
			/// sent as 12, and the receiver reads values above 9 as fast and subtracts 10. Player
			/// indices must stay below 10.
			/// </summary>
			public static void ComboAttack(Byte playerIndex, bool fast, byte combo)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.ComboAttack)
					.Put((Byte)(playerIndex + (fast ? 10 : (byte)0)))
					.Put(combo)
					.Send();
			}
			/// <summary>
			/// Field order: enemy id, position, heading, fake Y acceleration, hit id, roll.
			/// SyncLandingSpot in ParseCommand reads exactly this sequence.
			/// </summary>
			public static void SyncLandingSpot(EnemyObj e, Vector2 OriginalPosition, Vector2 OriginalHeading, float OriginalFakeAccelerationY, Byte hitid, Byte roll)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.SyncLandingSpot)
					.Put(e.n_id)
					.Put(OriginalPosition)
					.Put(OriginalHeading)
					.Put(OriginalFakeAccelerationY)
					.Put(hitid)
					.Put(roll)
					.Send();
			}
			/// <summary>
			/// Same layout as SyncLandingSpot, except a float jump distance replaces the two
			/// trailing bytes.
			/// </summary>
			public static void SyncAttackLandingSpot(EnemyObj e, Vector2 OriginalPosition, Vector2 OriginalHeading, float OriginalFakeAccelerationY, float OriginalJumpDistance)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.SyncAttackLandingSpot)
					.Put(e.n_id)
					.Put(OriginalPosition)
					.Put(OriginalHeading)
					.Put(OriginalFakeAccelerationY)
					.Put(OriginalJumpDistance)
					.Send();
			}
			/// <summary>
			/// The receiver applies the spot directly with PlayerClassObj.SyncLandingSpot, with no
			/// guard.
			/// </summary>
			public static void SyncPCLandingSpot(PlayerClassObj pc, Vector2 landingSpot)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.SyncPCLandingSpot)
					.PutClassNullableID(pc)
					.Put(landingSpot)
					.Send();
			}
			/// <summary>
			/// Reviver first, then the revived player. Both may be null on the wire, and the
			/// receiver calls r.PerformRevivePlayer(d) without checking either.
			/// </summary>
			public static void RevivePlayer(PlayerClassObj r, PlayerClassObj d)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.RevivePlayer)
					.PutClassNullableID(r)
					.PutClassNullableID(d)
					.Send();
			}
			/// <summary>
			/// The dialogue index is handled only while a DialogueScreen exists on the receiver.
			/// </summary>
			public static void AdvanceDialogue(Byte dialogueIndex)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.AdvanceDialogue)
					.Put(dialogueIndex)
					.Send();
			}
			/// <summary>
			/// The screen type byte tells the receiver which screen the options were opened over.
			/// Dialogue and Cutscene types are rejected there unless that screen is present.
			/// </summary>
			public static void OptionsScreen(ScreenType type, sbyte controllerIndex)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.OptionsScreen)
					.Put((Byte)type)
					.Put(controllerIndex)
					.Send();
			}
			/// <summary>
			/// Carries no payload. The receiver acts on whichever OptionsDialogObj is in n_active,
			/// and fails if none is.
			/// </summary>
			public static void OptionsDialogOK()
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.OptionsDialogOK)
					.Send();
			}
			public static void OptionsDialogLR()
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.OptionsDialogLR)
					.Send();
			}
			/// <summary>
			/// The receiver checks that a Camp_Base screen exists, then plays the sound through the
			/// player's current class.
			/// </summary>
			public static void PlayInstrument(Byte playerIndex, Byte soundIndex)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.PlayInstrument)
					.Put(playerIndex)
					.Put(soundIndex)
					.Send();
			}
			/// <summary>
			/// Level is written as a 4-byte Int32.
			/// </summary>
			public static void ActivateEnemy(UInt16 enemyId, int level, Vector2 Position, bool animate, bool reset, bool rp, bool killed, bool forceCameraBounds, bool isScripted)
			{
				if (!BlitNet.Online || isRPC) { return; }
				// The six flags are packed into one byte in this order, with two spare false
				// slots. The receiver unpacks them with CustomTypes.UnPackBools and passes entries
				// 0 to 5 in the same order.
				BlitNet.Ordered.Make()
					.Put((byte)RPC.ActivateEnemy)
					.Put(enemyId)
					.Put(level)
					.Put(Position)
					.Put(animate, reset, rp, killed, forceCameraBounds, isScripted, false, false)
					.Send();
			}
			/// <summary>
			/// The receiver reads b back with ReadBitfield&lt;int&gt;(19), so what Put writes for
			/// this bitfield must be exactly what that read consumes. It also rejects the hit while
			/// the enemy is still spawning.
			/// </summary>
			public static void HitEnemy(UInt16 enemyId, IDamageObj damageObj, Bitfield b, EquipmentSlotType mastery, float totalDamage, Vector2 impactPt, Vector2 pushAngle, float pushAmount)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.HitEnemy)
					.Put(enemyId)
					.Put(damageObj)
					.Put(b)
					.Put((byte)mastery)
					.Put((float)totalDamage)
					.Put(impactPt)
					.Put(pushAngle)
					.Put((float)pushAmount)
					.Send();
			}
			/// <summary>
			/// The signed delta selects the direction on the receiver. Example: +2 plays the song
			/// two ahead, and -2 calls PlayPreviousSong(2).
			/// </summary>
			public static void Radio(Byte playerIndex, SByte deltaRadio)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.Radio)
					.Put(playerIndex)
					.Put(deltaRadio)
					.Send();
			}
			/// <summary>
			/// This and the following shop and tree senders carry only a player index plus their
			/// own fields. The receiver maps the index to that player's shop object in Camp_Base.
			/// </summary>
			public static void RunSkillBoughtAnimationOut(Byte playerIndex)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.RunSkillBoughtAnimationOut)
					.Put(playerIndex)
					.Send();
			}
			/// <summary>
			/// The receiver resolves the shop with GetEquipmentShop, which indexes
			/// m_equipmentObjList by player index.
			/// </summary>
			public static void SwapEquipmentShop(Byte playerIndex)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.SwapEquipmentShop)
					.Put(playerIndex)
					.Send();
			}
			public static void CloseEquipmentShop(Byte playerIndex)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.CloseEquipmentShop)
					.Put(playerIndex)
					.Send();
			}
			public static void RunEquipmentBoughtAnimationOut(Byte playerIndex)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.RunEquipmentBoughtAnimationOut)
					.Put(playerIndex)
					.Send();
			}
			public static void EquipOrPurchaseItem(Byte playerIndex)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.EquipOrPurchaseItem)
					.Put(playerIndex)
					.Send();
			}
			/// <summary>
			/// The receiver resolves the tree with GetSkillShop, which returns the treasury when it
			/// is active and the skill tree otherwise.
			/// </summary>
			public static void ConfirmTree(Byte playerIndex)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.ConfirmTree)
					.Put(playerIndex)
					.Send();
			}
			public static void CloseTree(Byte playerIndex)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.CloseTree)
					.Put(playerIndex)
					.Send();
			}
			public static void SwapTree(Byte playerIndex, bool swapLeft)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.SwapTree)
					.Put(playerIndex)
					.Put(swapLeft)
					.Send();
			}
			public static void UpdateMasteryText(Byte playerIndex, bool displayingMastery)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.UpdateMasteryText)
					.Put(playerIndex)
					.Put(displayingMastery)
					.Send();
			}
			/// <summary>
			/// Both indices go out as Int16 and are read back with ReadInt16. The playSound flag
			/// follows.
			/// </summary>
			public static void UpdateSelectedEquipment(Byte playerIndex, Int16 selectedEquipmentIndex, Int16 selectedCategoryIndex, bool playSound)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.UpdateSelectedEquipment)
					.Put(playerIndex)
					.Put(selectedEquipmentIndex)
					.Put(selectedCategoryIndex)
					.Put(playSound)
					.Send();
			}
			public static void SelectTree(Byte playerIndex, Byte cursorDir, byte skillType)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.SelectTree)
					.Put(playerIndex)
					.Put(cursorDir)
					.Put(skillType)
					.Send();
			}
			/// <summary>
			/// The receiver reads branches with ReadBitfield&lt;int&gt;(16) before the health,
			/// damage and impact point.
			/// </summary>
			public static void HitCharacter(Byte playerIndex, IDamageObj damageObj, Bitfield branches, float currentHealth, float totalDamage, Vector2 impactPt)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.HitCharacter)
					.Put(playerIndex)
					.Put(damageObj)
					.Put(branches)
					.Put(currentHealth)
					.Put(totalDamage)
					.Put(impactPt)
					.Send();
			}
			/// <summary>
			/// The player index is written as SByte, but the receiver reads one byte with ReadByte.
			/// Both occupy a single byte on the wire.
			/// </summary>
			public static void HitShield(Byte playerIndex, Bitfield br, float shieldMasterHealth, float totalDamage, IDamageObj damageSource, Vector2 impactPt, ProjectileObj projectileData)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.HitShield)
					.Put((SByte)playerIndex)
					.Put(br)
					.Put(shieldMasterHealth)
					.Put(totalDamage)
					.Put(damageSource)
					.Put(impactPt);

				// Projectile data is appended only when both the shield-out and reflect bits are
				// set. The receiver tests the same two bits to decide whether to read it.
				if (br.get(PlayerClassObj.B.ShieldIsOut)
					&& br.get(PlayerClassObj.B.TankReflect))
				{
					// This Put and the Send below go through BlitNet.Ordered itself, continuing
					// the message that Make started above.
					BlitNet.Ordered.Put(projectileData);
				}

				BlitNet.Ordered.Send();
			}
			/// <summary>
			/// The receiver requires an ArenaScreen, then calls
			/// RestartMissionOptionsObj.RestartMission(-1).
			/// </summary>
			public static void RestartMission()
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.RestartMission)
					.Send();
			}
			/// <summary>
			/// The receiver moves its WrapUpScreen on with NextScreen.
			/// </summary>
			public static void WrapUpScreen()
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.WrapUpScreen)
					.Send();
			}
			/// <summary>
			/// The action enum is narrowed to a byte. Slave.Cast maps it back and picks the
			/// class-specific call.
			/// </summary>
			public static void Cast(Byte playerIndex, PlayerActions action)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.Cast)
					.Put(playerIndex)
					.Put((byte)action)
					.Send();
			}
			public static void MapCampBubble(Byte playerIndex)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.MapCampBubble)
					.Put(playerIndex)
					.Send();
			}
			/// <summary>
			/// The direction string is read back with ReadUTF8 before the player index.
			/// </summary>
			public static void MapNudgePlayer(string direction, Byte playerIndex)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.MapNudgePlayer)
					.Put(direction)
					.Put(playerIndex)
					.Send();
			}
			/// <summary>
			/// Only the master reseeds. When online, it first sends the current state and delta.
			/// The local RNG.srand runs either way, so host and receivers restart from the same
			/// seed.
			/// </summary>
			public static void SyncRNG()
			{
				// Non-master peers return here without reseeding. They reseed only when a SyncRNG
				// message arrives.
				if (!BlitNet.Lobby.IsMaster) { return; }
				if (BlitNet.Online)
				{
					BlitNet.Ordered.Make()
						.Put((byte)RPC.SyncRNG)
						.Put(RNG.seed.state)
						.Put(RNG.seed.delta)
						.Send();
				}
				RNG.srand(RNG.seed.state, RNG.seed.delta);
			}
			public static void LoadScreen(ScreenType t, string n)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.LoadScreen)
					.Put((Byte)t)
					.Put(n)
					.Send();
			}
			/// <summary>
			/// Written as sbyte and read back as a byte. Either way it is one byte on the wire.
			/// </summary>
			public static void RequestDialogue(Byte playerIndex, Byte dialogueIndex)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.RequestDialogue)
					.Put((sbyte)playerIndex)
					.Put(dialogueIndex)
					.Send();
			}
			/// <summary>
			/// SyncRNG runs before the online and RPC check. The host therefore reseeds even
			/// offline, and its SyncRNG message goes out on the Ordered channel ahead of the load
			/// message.
			/// </summary>
			public static void MapLoadLevel(string tag, Byte playerIndex)
			{
				SyncRNG();
				if (!BlitNet.Online || isRPC) { return; }

				BlitNet.Ordered.Make().Put((byte)RPC.MapLoadLevel).Put(tag).Put(playerIndex).Send();
			}
			/// <summary>
			/// Reseeds like MapLoadLevel, then hides the lobby before announcing the start. The
			/// receiver stores the flag as LoadoutScreen.onTitleScreen.
			/// </summary>
			public static void LoadoutStart(bool newGame, ArenaScreen arena)
			{
				SyncRNG();
				if (!BlitNet.Online || isRPC) { return; }

				BlitNet.Lobby.Hide(true);
				BlitNet.Ordered.Make().Put((byte)RPC.LoadoutStart).Put(newGame).Send();
			}
			public static void StageSelectCamp()
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make().Put((byte)RPC.StageSelectCamp).Send();
			}
			/// <summary>
			/// Throws when no DialogueScreen exists, even offline, because this check comes before
			/// the online test. Interceptor.SkipDialogue calls it before removing the screen.
			/// </summary>
			public static void SkipDialogue()
			{
				if (!HasScreen<DialogueScreen>()) { throw new Exception("Dialogue Screen Not Ready Yet"); }
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make().Put((byte)RPC.SkipDialogue).Send();
			}
			/// <summary>
			/// Reached through Interceptor.SkipCutscene. On receivers isRPC is set, so nothing is
			/// sent again.
			/// </summary>
			public static void SkipCutscene()
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make().Put((byte)RPC.SkipCutscene).Send();
			}
			/// <summary>
			/// The receiver requires the enemy to be an Enemy_ShieldKnight_Basic. The two push
			/// amounts follow the two vectors.
			/// </summary>
			public static void SKHitCharacter(UInt16 nId, PlayerClassObj playerClassObj, Vector2 impactPt, Vector2 pushAngle, float pushEnemyAmount, float pushPlayerAmount)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.SKHitCharacter)
					.Put(nId)
					.PutClassNullableID(playerClassObj)
					.Put(impactPt)
					.Put(pushAngle)
					.Put(pushEnemyAmount)
					.Put(pushPlayerAmount)
					.Send();
			}
			public static void Explode(EnemyObj e, bool fizzle)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.Explode)
					.Put(e.n_id)
					.Put(fizzle)
					.Send();
			}
			/// <summary>
			/// The source and target enemy ids lead. The ten values must stay in this exact order
			/// and width: the level as Int32, the player count as sbyte, the floats as 4 bytes
			/// each.
			/// </summary>
			public static void PreActivateRPEnemy(EnemyObj source, EnemyObj enemy, Vector2 position, float summonValue, Byte animType, Int32 enemyLevel, sbyte requiredNumPlayers, byte shieldRotationType, float shatterPercent, float spawnDelay)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.PreActivateRPEnemy)
					.Put(source.n_id)
					.Put(enemy.n_id)
					.Put(position)
					.Put(summonValue)
					.Put(animType)
					.Put((int)enemyLevel)
					.Put((sbyte)requiredNumPlayers)
					.Put((byte)shieldRotationType)
					.Put((float)shatterPercent)
					.Put((float)spawnDelay)
					.Send();
			}
			/// <summary>
			/// The phase is narrowed to a byte, so only values 0 to 255 round-trip.
			/// </summary>
			public static void ApplyPhase(EnemyObj e, int i)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.ApplyPhase)
					.Put(e.n_id)
					.Put((byte)i)
					.Send();
			}
			/// <summary>
			/// The secret enum travels as one byte. The receiver runs it with no screen guard.
			/// </summary>
			public static void Secret(Secrets.Secret secret)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.Secret)
					.Put((byte)secret)
					.Send();
			}
			public static void RunConfettiAnimation(EnemyObj e)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.RunConfettiAnimation)
					.Put(e.n_id)
					.Send();
			}
			/// <summary>
			/// Writes the list count as UInt16 and then one enemy id per entry. The receiver loops
			/// that many times and drops the message if any id fails to resolve.
			/// </summary>
			public static void BufferFindTargets(EnemyObj e, List<EnemyObj> l)
			{
				if (!BlitNet.Online || isRPC) { return; }
				var main = BlitNet.Ordered.Make()
					.Put((byte)RPC.BufferFindTargets)
					.Put(e.n_id)
					.Put((UInt16)l.Count);

				// Each Put result is reassigned to main so the chain keeps building on the same
				// message.
				foreach (var i in l)
				{
					main = main.Put(i.n_id);
				}

				main.Send();
			}
			public static void CastHorn(EnemyObj e, byte type)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.CastHorn)
					.Put(e.n_id)
					.Put(type)
					.Send();
			}
			public static void CreditsSkipDialogue()
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.CreditsSkipDialogue)
					.Send();
			}
			/// <summary>
			/// Only the online test guards this sender; there is no isRPC check. The receiver casts
			/// the enemy to Boss_Prometheus.
			/// </summary>
			public static void CastWalls(EnemyObj e, byte num, byte[] id, Vector2[] p)
			{
				if (!BlitNet.Online)
				{
					return;
				}

				// The first id and position are written before the loop. Callers must pass num of
				// at least 1 and arrays with at least num entries.
				var main = BlitNet.Ordered.Make()
					.Put((byte)RPC.CastWalls)
					.Put(e.n_id)
					.Put(num)
					.Put(id[0])
					.Put(p[0]);


				// Writes pairs 1 to num-1. Together with the first pair, num pairs reach the
				// receiver, which reads num pairs into arrays of that size.
				for (int i = 1; i < num; ++i)
				{
					main = main.Put(id[i])
						.Put(p[i]);
				}

				main.Send();
			}
			/// <summary>
			/// The receiver casts the enemy directly to Boss_Prometheus. A different type throws,
			/// and TryProcessMessage catches that.
			/// </summary>
			public static void CastSpread(EnemyObj e)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.CastSpread)
					.Put(e.n_id)
					.Send();
			}
			public static void CastWallsStart(EnemyObj e)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.CastWallsStart)
					.Put(e.n_id)
					.Send();
			}
			public static void PrometheusExplode(EnemyObj e)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.PrometheusExplode)
					.Put(e.n_id)
					.Send();
			}
			public static void Teleport(EnemyObj e, Vector2 pos)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.Teleport)
					.Put(e.n_id)
					.Put(pos)
					.Send();
			}
			/// <summary>
			/// Sent even while handling an RPC; only the online test applies. The receiver reads
			/// the byte and Int32 fields in this order while a WrapUpScreen exists.
			/// </summary>
			public static void SendWrapUpStats(byte pIndex, int gold, int DmgDealt, int DmgTaken, byte revives, int enemDefeated, int currentMasteryPoints_A, int currentMasteryPoints_B, int currentMasteryPoints_X, int currentMasteryPoints_Y)
			{
				if (!BlitNet.Online) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.SendWrapUpStats)
					.Put(pIndex)
					.Put(gold)
					.Put(DmgDealt)
					.Put(DmgTaken)
					.Put(revives)
					.Put(enemDefeated)
					.Put(currentMasteryPoints_A)
					.Put(currentMasteryPoints_B)
					.Put(currentMasteryPoints_X)
					.Put(currentMasteryPoints_Y)
					.Send();
			}
			/// <summary>
			/// Splits a player's kill counts into two messages. Section 1 carries indices 0 to 49
			/// (50 values) and section 2 carries 50 to 92 (43 values). The receiver derives start
			/// and count from the section byte.
			/// </summary>
			public static void ParadeStats(PlayerObj player)
			{
				if (!BlitNet.Online) { return; }
				Byte pIndex = (byte)player.playerIndex;
				Byte sectionIndex = 1;

				var main = BlitNet.Ordered.Make()
					.Put((byte)RPC.ParadeStats)
					.Put(sectionIndex)
					.Put(pIndex);

				// Fifty Int32 values follow the section and player bytes in the first message.
				for (int i = 0; i < 50; ++i)
				{
					main.Put(player.GetNumEnemiesKilled(i));
				}
				main.Send();

				// The second message reuses the same header layout with section 2. Receiving it is
				// what bumps numPlayerStatsUpdatedParade.
				sectionIndex = 2;

				var main2 = BlitNet.Ordered.Make()
					.Put((byte)RPC.ParadeStats)
					.Put(sectionIndex)
					.Put(pIndex);

				for (int i = 50; i < 93; ++i)
				{
					main2.Put(player.GetNumEnemiesKilled(i));
				}

				main2.Send();
			}
			public static void EndPictureScreen()
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.EndPictureScreen)
					.Send();
			}
			/// <summary>
			/// The receiver requires a Boss_Charon and applies doom to the indexed player's current
			/// class.
			/// </summary>
			public static void CharonDoom(EnemyObj e, byte playerIndex)
			{
				if (!BlitNet.Online || isRPC) { return; }
				BlitNet.Ordered.Make()
					.Put((byte)RPC.CharonDoom)
					.Put(e.n_id)
					.Put(playerIndex)
					.Send();
			}
		}
		#endregion [ Master ]

		///---------------------------------------------------------------------------------------------
		/// SLAVE
		///---------------------------------------------------------------------------------------------
		#region [ Slave ]
		public static class Slave
		{
			/// <summary>
			/// Slave methods apply already-decoded values locally. ParseCommand runs the guards
			/// before calling them. An unlisted hazard value falls through the switch and does
			/// nothing.
			/// </summary>
			public static void StartArenaHazard(ArenaZone zone, ArenaHazard hazard)
			{
				switch (hazard)
				{
					case ArenaHazard.ArtilleryStrike:
						zone.StartArenaArtilleryStrike();
						break;
					case ArenaHazard.FireLaser:
						zone.StartArenaFireLaser();
						break;
					case ArenaHazard.LaserEffect:
						zone.StartArenaLaserEffect();
						break;
					case ArenaHazard.StatusEffect:
						zone.ApplyArenaStatusEffect();
						break;
				}
			}
			public static void NetPushTowardsVector(EnemyObj e, Vector2 delta, float duration)
			{
				e.SlavePushTowardsVector(delta, duration);
			}
			/// <summary>
			/// GetScreen throws if no WrapUpScreen exists. ParseCommand guards for it first.
			/// </summary>
			public static void SendWrapUpStats(byte pIndex, int gold, int DmgDealt, int DmgTaken, byte revives, int enemDefeated, int currentMasteryPoints_A, int currentMasteryPoints_B, int currentMasteryPoints_X, int currentMasteryPoints_Y)
			{
				Net.GetScreen<WrapUpScreen>().NetWrapUpStats(pIndex, gold, DmgDealt, DmgTaken, revives, enemDefeated, currentMasteryPoints_A, currentMasteryPoints_B, currentMasteryPoints_X, currentMasteryPoints_Y);
			}
			/// <summary>
			/// Receives the same arrays that ParseCommand sized from num.
			/// </summary>
			public static void CastWalls(Boss_Prometheus e, byte num, byte[] id, Vector2[] p)
			{
				e.CastWallNetwork(num, id, p);
			}
			public static void CastHorn(Enemy_Buffer_Basic e, byte type)
			{
				e.NetworkCastHorn(type);
			}
			public static void BufferFindTargets(Enemy_Buffer_Basic e, List<EnemyObj> l)
			{
				e.NetworkSetTargets(l);
			}
			public static void RunConfettiAnimation(Enemy_Buffer_Basic e)
			{
				e.RunConfettiAnimation();
			}
			/// <summary>
			/// Delegates to the static TransitionZone.ExecuteTransition with the zone resolved by
			/// id.
			/// </summary>
			public static void ExecuteTransition(TransitionZone tz)
			{
				TransitionZone.ExecuteTransition(tz);
			}
			/// <summary>
			/// Casts the byte back to Secrets.Secret, with no range check in this method.
			/// </summary>
			public static void Secret(byte secret)
			{
				Secrets.ExecuteSecret((Secrets.Secret)secret);
			}
			public static void ApplyPhase(EnemyObj e, byte i)
			{
				e.ApplyPhase(i);
			}
			public static void Explode(EnemyObj e, bool fizzle)
			{
				e.NetExplode(fizzle);
			}
			public static void NoDisplaySign(Enemy_Signpost_Basic e, PlayerClassObj p, Vector2 impactPt, bool isAppearing)
			{
				e.NoDisplaySign(p, impactPt, isAppearing);
			}
			public static void GetItemScreenExit()
			{
				Net.GetScreen<GetItemScreen>().OnExitTransition();
			}
			/// <summary>
			/// The status arrives already masked to the low seven bits, with the sound flag split
			/// out.
			/// </summary>
			public static void ApplyStatusEffectEnemy(EnemyObj e, CharacterObj o, StatusEffect status, float duration, bool playSound)
			{
				e.ApplyStatusEffect(o, status, duration, playSound);
			}
			public static void RemoveStatusEffectEnemy(EnemyObj e, StatusEffect status, bool playSound)
			{
				e.RemoveStatusEffect(status, playSound);
			}
			public static void SyncLandingSpot(EnemyObj e, Vector2 OriginalPosition, Vector2 OriginalHeading, float OriginalFakeAccelerationY, byte hitid, byte roll)
			{
				e.SyncLandingSpot(OriginalPosition, OriginalHeading, OriginalFakeAccelerationY, hitid, roll);
			}
			public static void SyncAttackLandingSpot(EnemyObj e, Vector2 OriginalPosition, Vector2 OriginalHeading, float OriginalFakeAccelerationY, float OriginalJumpDistance)
			{
				e.RecievedSyncAttackLandingSpot(OriginalPosition, OriginalHeading, OriginalFakeAccelerationY, OriginalJumpDistance);
			}
			public static void RevivePlayer(PlayerClassObj r, PlayerClassObj d)
			{
				r.PerformRevivePlayer(d);
			}
			public static void OptionsDialogLR(OptionsDialogObj od)
			{
				od.OptionsDialogLR();
			}
			public static void OptionsDialogOK(OptionsDialogObj od)
			{
				od.OptionsDialogOK();
			}
			/// <summary>
			/// The static n_type must be set before DisplayScreen, so the options screen knows
			/// which screen type it was opened from.
			/// </summary>
			public static void OptionsScreen(ScreenType screenType, sbyte controllerIndex)
			{
				Brawler2D.OptionsScreen.n_type = screenType;
				sm.DisplayScreen(ScreenType.Options, controllerIndex);
			}
			/// <summary>
			/// No null checks here. ParseCommand only guarantees that a Camp_Base screen exists.
			/// </summary>
			public static void PlayInstrument(Byte playerIndex, Byte soundIndex)
			{
				PlayerObj player = GetPlayer(playerIndex);
				player.currentPlayerClass.PlayInstrument(soundIndex);
			}
			/// <summary>
			/// Applies the host's spawn parameters and then activates the enemy through the
			/// manager.
			/// </summary>
			public static void ActivateEnemy(EnemyObj e, int level, Vector2 position, bool animate, bool reset, bool rp, bool killed, bool forceCameraBounds, bool isScripted)
			{
				// Reset runs before the received fields are assigned, so moving it later could
				// overwrite them.
				if (reset)
				{
					e.Reset(true, true);
				}

				e.isScripted = isScripted;
				e.Position = position;
				e.level = level;
				e.forceCameraBounds = forceCameraBounds;
				e.isResourcePooled = rp;
				e.IsKilled = killed;
				// Activation comes last, after position, level and flags are set, so the manager
				// sees the synced values.
				em.ActivateEnemy(e, animate);
			}
			public static void HitEnemy(EnemyObj e, IDamageObj damageObj, Bitfield b, byte mastery, float totalDamage, Vector2 impactPt, Vector2 pushAngle, float pushAmount)
			{
				EnemyObj.NetHitCharacterSlave(e, damageObj, b, (EquipmentSlotType)mastery, totalDamage, impactPt, pushAngle, pushAmount);
			}
			/// <summary>
			/// A positive delta steps forward by that many songs. Zero or a negative value goes to
			/// PlayPreviousSong with the negated delta; for example -3 becomes 3 and 0 stays 0.
			/// </summary>
			public static void Radio(Byte playerIndex, SByte delta)
			{
				if (delta > 0)
				{
					Net.GetScreen<Camp_Base>().m_radioMenuObj.PlayNextSong((byte)delta);
				}
				else
				{
					Net.GetScreen<Camp_Base>().m_radioMenuObj.PlayPreviousSong((byte)-delta);
				}
			}
			public static void RunSkillBoughtAnimationOut(SkillTreeObj skillTree)
			{
				skillTree.RunSkillBoughtAnimationOut();
			}
			public static void SwapEquipmentShop(EquipmentShopObj equipmentShop)
			{
				equipmentShop.SwapEquipmentShop();
			}
			public static void CloseEquipmentShop(EquipmentShopObj equipmentShop)
			{
				equipmentShop.CloseEquipmentShop();
			}
			public static void RunEquipmentBoughtAnimationOut(EquipmentShopObj equipmentShop)
			{
				equipmentShop.RunEquipmentBoughtAnimationOut();
			}
			public static void EquipOrPurchaseItem(EquipmentShopObj equipmentShop)
			{
				equipmentShop.EquipOrPurchaseItem();
			}
			public static void ConfirmTree(SkillTreeObj skillTree)
			{
				skillTree.ConfirmTree();
			}
			public static void CloseTree(SkillTreeObj skillTree)
			{
				skillTree.CloseTree();
			}
			public static void SwapTree(SkillTreeObj skillTree, bool swapLeft)
			{
				skillTree.SwapTree(swapLeft);
			}
			public static void UpdateMasteryText(EquipmentShopObj equipmentShop, bool displayingMastery)
			{
				equipmentShop.UpdateMasteryText(displayingMastery);
			}
			public static void UpdateSelectedEquipment(EquipmentShopObj equipmentShop, Int16 selectedEquipmentIndex, Int16 selectedCategoryIndex, bool playSound)
			{
				equipmentShop.UpdateSelectedEquipment(selectedEquipmentIndex, selectedCategoryIndex, playSound);
			}
			public static void SelectTree(SkillTreeObj skillTree, Byte cursorDir, Byte skillType)
			{
				skillTree.SelectTree(cursorDir, skillType);
			}
			/// <summary>
			/// Passes -1 to RestartMission, as the received restart carries no controller.
			/// </summary>
			public static void RestartMission()
			{
				RestartMissionOptionsObj.RestartMission(-1);
			}
			/// <summary>
			/// Assumes a WrapUpScreen exists, because GetScreen throws otherwise. ParseCommand
			/// guards for it first.
			/// </summary>
			public static void WrapUpScreen()
			{
				Net.GetScreen<WrapUpScreen>().NextScreen();
			}
			/// <summary>
			/// Most cases stop the player's current actions before starting the new one. The
			/// class-specific casts throw InvalidCastException when the player's class is a
			/// different subtype.
			/// </summary>
			public static void Cast(PlayerClassObj player, PlayerActions action)
			{
				switch (action)
				{
					case PlayerActions.HELP:
						player.RunHelpSpeechBubble();
						break;
					case PlayerActions.DIE:
						// Kills only a player who still has health above zero, so a repeated death
						// message does nothing.
						if (player.CurrentHealth > 0)
						{
							player.KillPlayer();
						}
						break;
					case PlayerActions.REVIVE:
						player.RevivePlayer(false);
						break;
					case PlayerActions.FAKE_DEAD:
						player.RevivePlayer(true, false);
						break;

					//Signature Ability
					case PlayerActions.SILENCED:
						player.Silenced();
						break;
					case PlayerActions.Exhausted:
						player.Exhausted();
						break;
					// The bool selects between the two cooldown animation variants named by the
					// enum.
					case PlayerActions.RunCDAnimationA:
						player.RunCDAnimation(true);
						break;
					case PlayerActions.RunCDAnimationNoA:
						player.RunCDAnimation(false);
						break;

					//Tank
					case PlayerActions.ChangeShieldStateOut:
						player.StopAllActions();
						((PlayerClassObj_Tank)player).ChangeShieldStateOut();
						break;
					case PlayerActions.ChangeShieldStateIn:
						player.StopAllActions();
						((PlayerClassObj_Tank)player).ChangeShieldStateIn();
						break;
					case PlayerActions.YBrokenShield:
						player.StopAllActions();
						((PlayerClassObj_Tank)player).YBrokenShield();
						break;
					case PlayerActions.YNonBrokenShield:
						player.StopAllActions();
						((PlayerClassObj_Tank)player).YNonBrokenShield();
						break;
					case PlayerActions.ARunning:
						player.StopAllActions();
						((PlayerClassObj_Tank)player).ARunning();
						break;
					case PlayerActions.ANoRunning:
						player.StopAllActions();
						((PlayerClassObj_Tank)player).ANoRunning();
						break;
					case PlayerActions.BNoShieldOut:
						player.StopAllActions();
						((PlayerClassObj_Tank)player).BNoShieldOut();
						break;
					case PlayerActions.CounterAttack:
						player.StopAllActions();
						((PlayerClassObj_Fighter)player).CounterAttack();
						break;

					//Fighter
					case PlayerActions.FighterAttack:
						((PlayerClassObj_Fighter)player).FighterAttack();
						break;
					case PlayerActions.BSpinAttack:
						player.StopAllActions();
						((PlayerClassObj_Fighter)player).BSpinAttack();
						break;
					case PlayerActions.BNoSpinAttack:
						player.StopAllActions();
						((PlayerClassObj_Fighter)player).BNoSpinAttack();
						break;
					case PlayerActions.AJumpAttack:
						player.StopAllActions();
						((PlayerClassObj_Fighter)player).AJumpAttack();
						break;

					//Engineer
					case PlayerActions.AttackIsReloading:
						player.StopAllActions();
						((PlayerClassObj_Engineer)player).AttackIsReloading();
						break;
					case PlayerActions.AttackIsNotReloading:
						player.StopAllActions();
						((PlayerClassObj_Engineer)player).AttackIsNotReloading();
						break;
					case PlayerActions.EngineerAttack:
						player.StopAllActions();
						((PlayerClassObj_Engineer)player).EngineerAttack();
						break;
					case PlayerActions.DodgeRoll:
						player.StopAllActions();
						((PlayerClassObj_Engineer)player).DodgeRoll();
						break;
					case PlayerActions.RDodging:
						player.StopAllActions();
						((PlayerClassObj_Engineer)player).RDodging();
						break;
					case PlayerActions.RNoDodging:
						player.StopAllActions();
						((PlayerClassObj_Engineer)player).RNoDodging();
						break;
					case PlayerActions.RFullAmmo:
						player.StopAllActions();
						((PlayerClassObj_Engineer)player).RFullAmmo();
						break;
					case PlayerActions.BTurretAttack:
						player.StopAllActions();
						((PlayerClassObj_Engineer)player).BTurretAttack();
						break;
					case PlayerActions.YBigAttack:
						player.StopAllActions();
						((PlayerClassObj_Engineer)player).YBigAttack();
						break;
					case PlayerActions.YReloading:
						player.StopAllActions();
						((PlayerClassObj_Engineer)player).YReloading();
						break;

					//Sniper
					case PlayerActions.EmpoweredShot:
						player.StopAllActions();
						((PlayerClassObj_Sniper)player).EmpoweredShot();
						break;
					case PlayerActions.SniperAttack:
						player.StopAllActions();
						((PlayerClassObj_Sniper)player).SniperAttack();
						break;
					case PlayerActions.SniperGrapnel:
						player.StopAllActions();
						((PlayerClassObj_Sniper)player).SniperGrapnel();
						break;
					case PlayerActions.SniperMine:
						player.StopAllActions();
						((PlayerClassObj_Sniper)player).SniperMine();
						break;
					// Unlike its neighbours, this case does not call StopAllActions first.
					case PlayerActions.TriggerMine:
						((PlayerClassObj_Sniper)player).TriggerMine();
						break;
					case PlayerActions.MineGrapnel:
						player.StopAllActions();
						((PlayerClassObj_Sniper)player).MineGrapnel();
						break;

					// Stopping the radio needs the camp screen. Without it, exception stays set
					// and the early return makes TryProcessMessage report failure.
					case PlayerActions.RADIO_STOP:
						GuardScreen<Camp_Base>();
						if (exception) { return; }

						GetScreen<Camp_Base>().m_radioMenuObj.DeactivateRadio();
						break;
				}
			}
			/// <summary>
			/// Reseeds the generator with the host's state and delta, matching the master's own
			/// srand call.
			/// </summary>
			public static void SyncRNG(UInt16 state, Byte delta)
			{
				RNG.srand(state, delta);
			}
			/// <summary>
			/// Passes -1 as the controller argument for a screen load requested by the host.
			/// </summary>
			public static void LoadScreen(ScreenType t, string n)
			{
				sm.LoadScreen(t, n, -1);
			}
			public static void AdvanceDialogue(Byte dialogueIndex)
			{
				sm.getDialogueScreen().AdvanceDialogue(dialogueIndex);
			}
			public static void RequestDialogue(Byte playerIndex, Byte dialogueIndex)
			{
				sm.getDialogueScreen().RequestDialogue(playerIndex, dialogueIndex);
			}
			/// <summary>
			/// Resolves the zone from its tag on the current MapScreen, then loads it for the
			/// indexed player.
			/// </summary>
			public static void MapLoadLevel(string tag, Byte playerIndex)
			{
				GetScreen<MapScreen>().LoadLevel(GetScreen<MapScreen>().getZoneByTag(tag), GetPlayer(playerIndex));
			}
			public static void MapNudgePlayer(string direction, Byte playerIndex)
			{
				GetScreen<MapScreen>().PushPlayerInDirection(direction, GetPlayer(playerIndex));
			}
			public static void MapCampBubble(Byte playerIndex)
			{
				GetScreen<MapScreen>().DisplayCampTextBubble(GetPlayer(playerIndex));
			}
			/// <summary>
			/// The flag must be stored before LoadNextScreen reads the loadout screen's state.
			/// </summary>
			public static void LoadoutStart(bool onTitle)
			{
				GetScreen<LoadoutScreen>().onTitleScreen = onTitle;
				GetScreen<LoadoutScreen>().LoadNextScreen();
			}
			public static void StageSelectCamp()
			{
				GetScreen<MapScreen>().LoadCamp();
			}
			/// <summary>
			/// Routed through Interceptor, so the same local steps run as when skipping locally.
			/// The Master call inside sends nothing because an RPC is being handled.
			/// </summary>
			public static void SkipDialogue()
			{
				Interceptor.SkipDialogue();
			}
			public static void SkipCutscene()
			{
				Interceptor.SkipCutscene();
			}
			public static void SKHitCharacter(Enemy_ShieldKnight_Basic enemy, PlayerClassObj playerClassObj, Vector2 impactPt, Vector2 pushAngle, float pushEnemyAmount, float pushPlayerAmount)
			{
				enemy.SKHitCharacter(playerClassObj, impactPt, pushAngle, pushEnemyAmount, pushPlayerAmount);
			}
			/// <summary>
			/// Casts the animation and shield bytes back to their enums before handing everything
			/// to the enemy manager.
			/// </summary>
			public static void PreActivateRPEnemy(EnemyObj source, EnemyObj enemy, Vector2 position, float summonValue, Byte animType, Int32 enemyLevel, sbyte requiredNumPlayers, byte shieldRotationType, float shatterPercent, float spawnDelay)
			{
				em.PreActivateRPEnemy(source, enemy, position, summonValue, (EnemySpawnAnimType)animType, enemyLevel, requiredNumPlayers, (ShieldRotationType)shieldRotationType, shatterPercent, spawnDelay);
			}
		}
		#endregion [ Slave ]

		///---------------------------------------------------------------------------------------------
		/// INTERCEPTOR
		///---------------------------------------------------------------------------------------------
		#region [ Interceptor ]
		public static class Interceptor
		{
			/// <summary>
			/// Broadcasts first, which sends nothing when this is a replay. It then removes the
			/// dialogue screen and unpauses the arena if one is loaded.
			/// </summary>
			public static void SkipDialogue()
			{
				Net.Master.SkipDialogue();
				Net.sm.RemoveScreenType(ScreenType.Dialogue);
				if (Net.sm.arenaScreen != null) { Net.sm.arenaScreen.UnpauseScreen(); }
			}
			/// <summary>
			/// Broadcasts the skip, resets the time scale to 1, and ends the active cutscene.
			/// GetScreen throws if no CutsceneScreen exists.
			/// </summary>
			public static void SkipCutscene()
			{
				Net.Master.SkipCutscene();
				GameController.timeScaleMod = 1.0f;
				Net.GetScreen<CutsceneScreen>().EndCutscene();
			}
		}
		#endregion [ Interceptor ]

		///---------------------------------------------------------------------------------------------
		/// Utility
		///---------------------------------------------------------------------------------------------
		#region [ Utility ]
		public static PlayerObj GetPlayer(byte playerIndex)
		{
			// Looks up by player index, not controller index.
			return pm.GetPlayerAtPlayerIndex(playerIndex);
		}
		/// <summary>
		/// Returns the first screen in the manager's list that is assignable to T. It throws when
		/// none matches, so callers check HasScreen or GuardScreen first.
		/// </summary>
		public static T GetScreen<T>() where T : class
		{
			Screen screen = null;
			foreach (Screen s in sm.GetScreens())
			{
				if (s is T)
				{
					screen = s;
					break;
				}
			}

			if (screen == null)
			{
				throw new Exception("Attempting to access wrong screen");
			}

			return screen as T;
		}
		/// <summary>
		/// Uses the same scan as GetScreen but returns false instead of throwing.
		/// </summary>
		public static bool HasScreen<T>() where T : class
		{
			bool rtnVal = false;
			foreach (Screen s in sm.GetScreens())
			{
				if (s is T)
				{
					rtnVal = true;
					break;
				}
			}

			return rtnVal;
		}
		/// <summary>
		/// Compares 8-bit sequence numbers across wraparound.
		/// </summary>
		public static bool Newer8(Byte a, Byte b)
		{
			unchecked
			{
				// The byte difference is reinterpreted as signed. Example: a=2, b=250 gives -248,
				// which wraps to +8, so a is newer. Swapping them gives -8, so it is not. Equal
				// values, or values exactly 128 apart, give false.
				return (sbyte)(a - b) > 0;
			}
		}
		/// <summary>
		/// Picks the player's treasury when it is active, otherwise the skill tree. TreasuryShopObj
		/// is stored in a SkillTreeObj variable.
		/// </summary>
		internal static SkillTreeObj GetSkillShop(byte playerIndex)
		{
			Camp_Base camp = GetScreen<Camp_Base>();
			SkillTreeObj skillTree = camp.m_skillTreeObjList[playerIndex];
			TreasuryShopObj treasury = camp.m_treasuryObjList[playerIndex];
			SkillTreeObj shop = ((GameObj)treasury).Active ? treasury : skillTree;
			// A shop with no assigned player sets exception but is still returned. The caller's
			// exception check is what stops the message.
			GuardNull(shop.m_player);
			return shop;
		}
		internal static EquipmentShopObj GetEquipmentShop(byte playerIndex)
		{
			EquipmentShopObj equipmentShop = GetScreen<Camp_Base>().m_equipmentObjList[playerIndex];
			// As with skill shops, a missing m_player only sets exception and the shop is returned
			// anyway.
			GuardNull(equipmentShop.m_player);
			return equipmentShop;
		}
		#endregion [ Utility ]

		///---------------------------------------------------------------------------------------------
		/// Enquiry 
		///---------------------------------------------------------------------------------------------
		#region [ Enquiry ]
		public static void ProcessMessage(UInt64 author, BinaryReader message)
		{
			#region [ Assert ]
			// Cleared per message, so a failure flag always belongs to the message being parsed
			// now.
			exception = false;
			#endregion

			// While recording is on, the reader is swapped for the one the recorder returns. The
			// parse then reads from that reader.
			if (Recording.record)
			{
				message = Recording.global.Record(author, message);
			}

			// The first byte selects the RPC. CurrentRPC is set before dispatch so Master senders
			// called during it see isRPC as true.
			CurrentRPC = (RPC)message.ReadByte();
			ParseCommand(author, message);
			// Reached only when ParseCommand returns normally. If it throws, TryProcessMessage's
			// catch resets CurrentRPC instead.
			CurrentRPC = RPC.None;
		}

		/// <summary>
		/// Returns 0 on success and 1 when parsing threw or set exception.
		/// </summary>
		public static UInt32 TryProcessMessage(UInt64 author, BinaryReader message)
		{
			// Once uP2P.fcnt() exceeds 600, a failed message also schedules a load of the Title
			// screen through a zero-delay tween. At or below that value, failures are only
			// reported.
			if (uP2P.fcnt() > 600)
			{
				try
				{
					ProcessMessage(author, message);
					CurrentRPC = RPC.None;
					// A guard failure without an exception still counts as failure here and
					// triggers the same return to the Title screen.
					if (exception)
					{
						Tweener.Tween.RunFunction(0, sm, "LoadScreen", ScreenType.Title, "", 0);
						CurrentRPC = RPC.None;
						return 1;
					}
					return 0;
				}
				catch (Exception)
				{
					Tweener.Tween.RunFunction(0, sm, "LoadScreen", ScreenType.Title, "", 0);
					CurrentRPC = RPC.None;
					return 1;
				}
			}
			else
			{
				#region [ Enquiry ]
				try
				{
					ProcessMessage(author, message);
					// In this branch the flag becomes the result directly: 1 if any guard failed,
					// else 0.
					return (UInt32)(exception ? 1 : 0);
				}
				catch (Exception)
				{
					// The throw skipped ProcessMessage's own reset, so CurrentRPC is cleared here.
					CurrentRPC = RPC.None;
					return 1;
				}
				#endregion [ Enquiry ]
			}
		}

		/// <summary>
		/// Each case reads its fields in the order its Master sender wrote them. It checks lookups
		/// with the Guard helpers, and on exception it returns with the rest of the message unread.
		/// </summary>
		private static void ParseCommand(UInt64 author, BinaryReader message)
		{
			switch (CurrentRPC)
			{
				#region [ Parser ]

				#region [ Signature ]
				case RPC.ExecuteTriggerCallback:
					{
						// The UInt16 id is resolved to a trigger, and a missing trigger marks the
						// message as failed.
						TriggerObj trigger = GuardNull(TriggerObj.Get(message.ReadUInt16()));
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						trigger.ExecuteCallback();
						break;
					}
				case RPC.StartArenaHazard:
					{
						ArenaZone zone = GuardNull(ArenaZone.Get(message.ReadUInt16()));
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						// The hazard byte is read only after the zone has been found.
						ArenaHazard hazard = (ArenaHazard)message.ReadByte();
						Slave.StartArenaHazard(zone, hazard);
						break;
					}
				case RPC.RunMissionEnd:
					{
						GuardScreen<ArenaScreen>();
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						ArenaScreen.MissionEndState status = (ArenaScreen.MissionEndState)message.ReadByte();
						GetScreen<ArenaScreen>().RunMissionEnd(status);
						break;
					}
				// Reads the Master.HitShield layout: player, bitfield, two floats, damage source,
				// impact point, then an optional projectile.
				case RPC.HitShield:
					{
						// There are no guards on the player lookup. The cast requires the player's
						// current class to be the tank class.
						PlayerClassObj_Tank player = (PlayerClassObj_Tank)GetPlayer(message.ReadByte()).currentPlayerClass;
						Bitfield br = message.ReadBitfield<PlayerClassObj.B>(PlayerClassObj.B.COUNT);
						float shieldMasterHealth = message.ReadSingle();
						float totalDamage = message.ReadSingle();
						IDamageObj damageSource = CustomTypes.ReadDamageObj(message);
						Vector2 impactPt = CustomTypes.ReadVector2(message);

						// A blank projectile is always passed on. It is filled from the message
						// only when both reflect bits are set, mirroring the sender's condition.
						ProjectileObj data = new ProjectileObj("");
						if (br.get(PlayerClassObj.B.ShieldIsOut) && br.get(PlayerClassObj.B.TankReflect))
						{
							message.ReadAndApplyProjectile(data);
						}

						PlayerClassObj_Tank.HitShieldSlave(player, data, br, shieldMasterHealth, totalDamage, damageSource, impactPt);
						break;
					}
				case RPC.NetPushTowardsVector:
					{
						// The result is not wrapped in GuardNull. The exception check after
						// ReadEnemyObj is the only test before the enemy is used.
						EnemyObj e = message.ReadEnemyObj();
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						Vector2 delta = message.ReadVector2();
						float duration = message.ReadSingle();
						Slave.NetPushTowardsVector(e, delta, duration);
						break;
					}
				case RPC.SetGoCatPosition:
					{
						// Fails the message when no arena screen is loaded.
						Net.GuardNull(sm.arenaScreen);
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						sm.arenaScreen.SetGoCatPosition();
						break;
					}
				case RPC.ExecuteTransition:
					{
						TransitionZone tz = GuardNull(TransitionZone.Get(message.ReadUInt16()));
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						Slave.ExecuteTransition(tz);
						break;
					}
				case RPC.SKHitCharacter:
					{
						// The `as` cast turns an enemy of the wrong type into null, so GuardNull
						// also rejects type mismatches.
						Enemy_ShieldKnight_Basic enemy = GuardNull(message.ReadEnemyObj() as Enemy_ShieldKnight_Basic);
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						PlayerClassObj playerClassObj = message.ReadPlayerClassObj();
						Vector2 impactPt = message.ReadVector2();
						Vector2 pushAngle = message.ReadVector2();
						float pushEnemyAmount = message.ReadSingle();
						float pushPlayerAmount = message.ReadSingle();

						Slave.SKHitCharacter(enemy, playerClassObj, impactPt, pushAngle, pushEnemyAmount, pushPlayerAmount);
						break;
					}
				case RPC.NoDisplaySign:
					{
						Enemy_Signpost_Basic enemy = GuardNull(message.ReadEnemyObj() as Enemy_Signpost_Basic);
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						var p = message.ReadPlayerClassObj();
						var impactPt = message.ReadVector2();
						bool isAppearing = message.ReadBoolean();

						Slave.NoDisplaySign(enemy, p, impactPt, isAppearing);
						break;
					}

				case RPC.GetItemScreenExit:
					{
						GuardScreen<GetItemScreen>();
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						Slave.GetItemScreenExit();

						break;
					}
				// Reads the same six fields in the same order that Master.SyncLandingSpot wrote
				// them.
				case RPC.SyncLandingSpot:
					{
						EnemyObj n_e = message.ReadEnemyObj();
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						Vector2 OriginalPosition = message.ReadVector2();
						Vector2 OriginalHeading = message.ReadVector2();
						float OriginalFakeAccelerationY = message.ReadSingle();
						Byte hitid = message.ReadByte();
						Byte roll = message.ReadByte();
						Slave.SyncLandingSpot(n_e, OriginalPosition, OriginalHeading, OriginalFakeAccelerationY, hitid, roll);
						break;
					}
				case RPC.SyncAttackLandingSpot:
					{
						EnemyObj r_e = message.ReadEnemyObj();
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						Vector2 OriginalPosition = message.ReadVector2();
						Vector2 OriginalHeading = message.ReadVector2();
						float OriginalFakeAccelerationY = message.ReadSingle();
						float OriginalJumpDistance = message.ReadSingle();
						Slave.SyncAttackLandingSpot(r_e, OriginalPosition, OriginalHeading, OriginalFakeAccelerationY, OriginalJumpDistance);

						break;
					}
				#endregion

				#region [ Player ]
				// Neither player is checked. The reviver is used directly as the call target.
				case RPC.RevivePlayer:
					{
						PlayerClassObj REVIVER = message.ReadPlayerClassObj();
						PlayerClassObj DEAD = message.ReadPlayerClassObj();
						Slave.RevivePlayer(REVIVER, DEAD);
						break;
					}
				case RPC.SyncPCLandingSpot:
					{
						PlayerClassObj PC = message.ReadPlayerClassObj();
						PC.SyncLandingSpot(message.ReadVector2());
						break;
					}
				#endregion

				#region [ UI ]
				case RPC.AdvanceDialogue:
					{
						GuardScreen<DialogueScreen>();
						#region [ Assert ]
						if (exception) { return; }
						#endregion

						Slave.AdvanceDialogue(message.ReadByte());
						break;
					}
				case RPC.OptionsScreen:
					{
						ScreenType type = (ScreenType)message.ReadByte();
						sbyte controllerIndex = message.ReadSByte();

						// Only Dialogue and Cutscene types need their screen present. Any other
						// type skips both guards.
						switch (type)
						{
							case ScreenType.Dialogue:
								GuardScreen<DialogueScreen>();
								break;
							case ScreenType.Cutscene:
								GuardScreen<CutsceneScreen>();
								break;
						}
						#region [ Assert ]
						if (exception) { return; }
						#endregion

						Slave.OptionsScreen(type, controllerIndex);
						break;
					}



				#endregion

				#region [ Game ]
				case RPC.ActivateEnemy:
					{

						EnemyObj e = message.ReadEnemyObj();
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						int level = message.ReadInt32();
						Vector2 position = message.ReadVector2();

						// One byte unpacks to flags. Entries 0 to 5 map in order to animate,
						// reset, rp, killed, forceCameraBounds and isScripted.
						bool[] bools = CustomTypes.UnPackBools(message.ReadByte());

						Slave.ActivateEnemy(e, level, position, bools[0], bools[1], bools[2], bools[3], bools[4], bools[5]);
						break;
					}
				case RPC.RunSkillBoughtAnimationOut:
					{
						// GetSkillShop throws through GetScreen when no Camp_Base exists, and
						// TryProcessMessage catches that.
						SkillTreeObj skillTree = GuardNull(Net.GetSkillShop(message.ReadByte()));
						#region [ Assert ]
						if (exception) { return; }
						#endregion

						Slave.RunSkillBoughtAnimationOut(skillTree);
						break;
					}
				case RPC.SwapEquipmentShop:
					{
						EquipmentShopObj equipmentShop = GuardNull(Net.GetEquipmentShop(message.ReadByte()));
						#region [ Assert ]
						if (exception) { return; }
						#endregion

						Slave.SwapEquipmentShop(equipmentShop);
						break;
					}
				case RPC.CloseEquipmentShop:
					{
						EquipmentShopObj equipmentShop = GuardNull(Net.GetEquipmentShop(message.ReadByte()));
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						
						Slave.CloseEquipmentShop(equipmentShop);
						break;
					}
				case RPC.RunEquipmentBoughtAnimationOut:
					{
						EquipmentShopObj equipmentShop = GuardNull(Net.GetEquipmentShop(message.ReadByte()));
						#region [ Assert ]
						if (exception) { return; }
						#endregion

						Slave.RunEquipmentBoughtAnimationOut(equipmentShop);
						break;
					}
				case RPC.EquipOrPurchaseItem:
					{
						EquipmentShopObj equipmentShop = GuardNull(Net.GetEquipmentShop(message.ReadByte()));
						#region [ Assert ]
						if (exception) { return; }
						#endregion

						Slave.EquipOrPurchaseItem(equipmentShop);
						break;
					}
				case RPC.UpdateMasteryText:
					{
						var equipmentShop = GuardNull(Net.GetEquipmentShop(message.ReadByte()));
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						var displayingMastery = message.ReadBoolean();
						Slave.UpdateMasteryText(equipmentShop, displayingMastery);
						break;
					}
				case RPC.UpdateSelectedEquipment:
					{
						var equipmentShop = GuardNull(Net.GetEquipmentShop(message.ReadByte()));
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						Int16 selectedEquipmentIndex = message.ReadInt16();
						Int16 selectedCategoryIndex = message.ReadInt16();
						bool playSound = message.ReadBoolean();

						Slave.UpdateSelectedEquipment(equipmentShop, selectedEquipmentIndex, selectedCategoryIndex, playSound);
						break;
					}
				case RPC.SelectTree:
					{
						SkillTreeObj skillTree = GuardNull(Net.GetSkillShop(message.ReadByte()));
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						var cursorDir = message.ReadByte();
						var skillType = message.ReadByte();

						Slave.SelectTree(skillTree, cursorDir, skillType);
						break;
					}
				case RPC.ConfirmTree:
					{
						SkillTreeObj skillTree = GuardNull(Net.GetSkillShop(message.ReadByte()));
						#region [ Assert ]
						if (exception) { return; }
						#endregion

						Slave.ConfirmTree(skillTree);
						break;
					}
				case RPC.CloseTree:
					{
						SkillTreeObj skillTree = GuardNull(Net.GetSkillShop(message.ReadByte()));
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						Slave.CloseTree(skillTree);
						break;
					}
				case RPC.SwapTree:
					{
						SkillTreeObj skillTree = GuardNull(Net.GetSkillShop(message.ReadByte()));
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						var swapLeft = message.ReadBoolean();
						Slave.SwapTree(skillTree, swapLeft);
						break;
					}
				// Fails when no options dialog is active on this peer.
				case RPC.OptionsDialogLR:
					{
						OptionsDialogObj od = GuardNull(OptionsDialogObj.n_active);
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						Slave.OptionsDialogLR(od);
						break;
					}
				case RPC.OptionsDialogOK:
					{
						OptionsDialogObj od = GuardNull(OptionsDialogObj.n_active);
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						Slave.OptionsDialogOK(od);
						break;
					}
				case RPC.HitEnemy:
					{
						EnemyObj e = GuardNull(EnemyObj.GetEnemy(message.ReadUInt16()));
						// Hits on an enemy that is still spawning are rejected and the message
						// reports failure.
						GuardTrue(e.isSpawning);
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						IDamageObj damageObj = CustomTypes.ReadDamageObj(message);
						// The 19-entry width must match what Master.HitEnemy wrote, or the fields
						// after it shift.
						Bitfield b = message.ReadBitfield<int>(19);
						Byte mastery = message.ReadByte();
						var totalDamage = message.ReadSingle();
						Vector2 impactPt = CustomTypes.ReadVector2(message);
						Vector2 pushAngle = CustomTypes.ReadVector2(message);
						var pushAmount = message.ReadSingle();

						Slave.HitEnemy(e, damageObj, b, mastery, totalDamage, impactPt, pushAngle, pushAmount);
						break;
					}
				#endregion

				#region [ Player ]
				case RPC.PlayInstrument:
					{
						Byte playerIndex = message.ReadByte();
						Byte soundIndex = message.ReadByte();
						GuardScreen<Camp_Base>();
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						Slave.PlayInstrument(playerIndex, soundIndex);

						break;
					}
				case RPC.HitCharacter:
					{
						Byte player = message.ReadByte();
						IDamageObj damageObj = CustomTypes.ReadDamageObj(message);
						// Reads a 16-entry bitfield, which is narrower than HitEnemy's.
						Bitfield branches = message.ReadBitfield<int>(16);
						float currentHealth = message.ReadSingle();
						float totalDamage = message.ReadSingle();
						Vector2 impactPt = CustomTypes.ReadVector2(message);

						GetPlayer(player).currentPlayerClass.HitCharacterSlave(branches, damageObj, currentHealth, totalDamage, impactPt);
						break;
					}
				case RPC.WrapUpScreen:
					{
						GuardScreen<WrapUpScreen>();
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						Slave.WrapUpScreen();
						break;
					}
				case RPC.Cast:
					{
						// Both the player and its current class are checked before casting.
						PlayerClassObj player = GuardNull(GuardNull(GetPlayer(message.ReadByte())).currentPlayerClass);
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						var action = (PlayerActions)message.ReadByte();


						Slave.Cast(player, action);


						break;
					}

				#endregion

				#region [ Sync ]
				// LogicSet messages are dropped without error once the loadout screen exists and
				// every active player is ready.
				case RPC.LogicSet:
					{
						if (HasScreen<LoadoutScreen>() && GetScreen<LoadoutScreen>().playerReadyCount >= pm.activePlayerArray_count) { return; }

						LogicSet set = GuardNull(LogicSet.Get(message.ReadUInt32()));
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						// The numbers passed to NetExecute select its mode. Only LogicSetNext and
						// NotifyIfElseAction pass the reader on for extra fields.
						LogicSet.NetExecute(set, 0, null);
						break;
					}
				case RPC.LogicSetNext:
					{
						if (HasScreen<LoadoutScreen>() && GetScreen<LoadoutScreen>().playerReadyCount >= pm.activePlayerArray_count) { return; }

						LogicSet set = GuardNull(LogicSet.Get(message.ReadUInt32()));
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						LogicSet.NetExecute(set, 1, message);
						break;
					}
				case RPC.LogicSetStop:
					{
						if (HasScreen<LoadoutScreen>() && GetScreen<LoadoutScreen>().playerReadyCount >= pm.activePlayerArray_count) { return; }

						LogicSet set = GuardNull(LogicSet.Get(message.ReadUInt32()));
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						LogicSet.NetExecute(set, 2, null);
						break;
					}
				case RPC.LogicSetUninterruptible:
					{
						if (HasScreen<LoadoutScreen>() && GetScreen<LoadoutScreen>().playerReadyCount >= pm.activePlayerArray_count) { return; }

						LogicSet set = GuardNull(LogicSet.Get(message.ReadUInt32()));
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						LogicSet.NetExecute(set, 4, null);
						break;
					}
				case RPC.LogicSetPredict:
					{
						if (HasScreen<LoadoutScreen>() && GetScreen<LoadoutScreen>().playerReadyCount >= pm.activePlayerArray_count) { return; }

						LogicSet set = GuardNull(LogicSet.Get(message.ReadUInt32()));
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						LogicSet.NetExecute(set, 5, null);
						break;
					}
				case RPC.NotifyIfElseAction:
					{
						LogicSet set = GuardNull(LogicSet.Get(message.ReadUInt32()));
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						LogicSet.NetExecute(set, 6, message);
						break;
					}
				case RPC.LogicSetFinish:
					{
						LogicSet set = GuardNull(LogicSet.Get(message.ReadUInt32()));
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						LogicSet.NetExecute(set, 7, null);
						break;
					}
				#endregion

				#region [ Story ]
				// Both bytes are read before the screen guard, so the fields are consumed even
				// when the message is rejected.
				case RPC.RequestDialogue:
					{
						Byte playerIndex = message.ReadByte();
						Byte dialogueIndex = message.ReadByte();
						GuardScreen<DialogueScreen>();
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						Slave.RequestDialogue(playerIndex, dialogueIndex);
						break;
					}
				#endregion

				#region [ Map ]
				case RPC.MapNudgePlayer:
					{
						string direction = message.ReadUTF8();
						Byte playerIndex = message.ReadByte();
						GuardScreen<MapScreen>();
						// Nudges are rejected while the map is animating, as are camp bubbles and
						// level loads below.
						GuardTrue(MapScreen.m_isAnimating);
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						Slave.MapNudgePlayer(direction, playerIndex);
						break;
					}
				case RPC.MapCampBubble:
					{
						GuardScreen<MapScreen>();
						GuardTrue(MapScreen.m_isAnimating);
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						Slave.MapCampBubble(message.ReadByte());
						break;
					}
				#endregion

				#region [ Loading ]
				// Reads a UInt16 state and a byte delta, matching Master.SyncRNG.
				case RPC.SyncRNG:
					{
						UInt16 state = message.ReadUInt16();
						Byte delta = message.ReadByte();
						Slave.SyncRNG(state, delta);
						break;
					}
				case RPC.MapLoadLevel:
					{
						string tag = message.ReadUTF8();
						Byte playerIndex = message.ReadByte();
						GuardScreen<MapScreen>();
						GuardTrue(MapScreen.m_isAnimating);
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						Slave.MapLoadLevel(tag, playerIndex);
						break;
					}
				case RPC.RestartMission:
					{
						GuardScreen<ArenaScreen>();
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						Slave.RestartMission();
						break;
					}
				case RPC.LoadoutStart:
					{
						// The sender's newGame value is read here as onTitle.
						bool onTitle = message.ReadBoolean();
						GuardScreen<LoadoutScreen>();
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						Slave.LoadoutStart(onTitle);
						break;
					}
				case RPC.StageSelectCamp:
					{
						GuardScreen<MapScreen>();
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						Slave.StageSelectCamp();
						break;
					}
				// Applies the skip only while a DialogueScreen exists. Slave then routes it
				// through Interceptor.
				case RPC.SkipDialogue:
					{
						GuardScreen<DialogueScreen>();
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						Slave.SkipDialogue();
						break;
					}
				case RPC.SkipCutscene:
					{
						GuardScreen<CutsceneScreen>();
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						Slave.SkipCutscene();
						break;
					}
				// Loads with no screen guard, because a load request is valid from any screen.
				case RPC.LoadScreen:
					{
						ScreenType t = (ScreenType)message.ReadByte();
						string n = message.ReadUTF8();

						Slave.LoadScreen(t, n);
						break;
					}
				#endregion

				#region [ One Off ]
				case RPC.Radio:
					{
						Byte playerIndex = message.ReadByte();
						sbyte delta = message.ReadSByte();
						GuardScreen<Camp_Base>();
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						Slave.Radio(playerIndex, delta);

						break;
					}

				// Save data is accepted only on the loadout screen. The author id is passed on to
				// NetSave.Load.
				case RPC.Save:
					{
						GuardScreen<LoadoutScreen>();
						#region [ Assert ]
						if (exception) { 
							return; 
						}
						#endregion
						NetSave.Load(author, message);
						break;
					}
				#endregion

				#region [ Arena ]
				case RPC.ComboAttack:
					{
						GuardScreen<ArenaScreen>();
						#region [ Assert ]
						if (exception) { return; }
						#endregion

						var comboIndex = message.ReadByte();
						// Undoes the sender's +10 packing. Example: 12 gives player 2 fast, and 3
						// gives player 3 normal.
						var playerIndex = unchecked((byte)(comboIndex > 9 ? comboIndex - 10 : comboIndex));
						PlayerObj player = GuardNull(GetPlayer(playerIndex));
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						var combo = message.ReadByte();
						var fast = comboIndex > 9;

						player.currentPlayerClass.ComboAttack(fast, combo);
						break;
					}
				// Player state carries the author so ArenaScreen.ApplyPlayerState knows which peer
				// it came from.
				case RPC.PlayerState:
					{
						GuardScreen<ArenaScreen>();
						#region [ Assert ]
						if (exception) { return; }
						#endregion

						ArenaScreen.ApplyPlayerState(author, message);

						break;
					}
				case RPC.EnemyState:
					{
						EnemyObj e = message.ReadEnemyObj();
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						ArenaScreen.ApplyEnemyState(e, author, message);

						break;
					}
				case RPC.BatchEnemyState:
					{
						EnemyObj enemyID = message.ReadEnemyObj();
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						// After resolving the enemy, only its n_id and the rest of the reader are
						// passed on.
						ArenaScreen.ApplyEnemyBatch(enemyID.n_id, author, message);
						break;
					}
				#endregion

				#region [ Loadout ]
				case RPC.LoadoutState:
					{
						GuardScreen<LoadoutScreen>();
						#region [ Assert ]
						if (exception) { return; }
						#endregion

						// Read as sbyte and widened to Int32, so the sign is kept; -1 stays -1.
						Int32 controllerIndex = message.ReadSByte();
						MenuType menuType = (MenuType)message.ReadByte();
						ClassType classType = (ClassType)message.ReadByte();
						bool moveUp = message.ReadBoolean();
						bool moveDown = message.ReadBoolean();

						GetScreen<LoadoutScreen>().HandleLoadoutStateMessage(controllerIndex, menuType, classType, moveUp, moveDown);
						break;
					}
				#endregion

				#region [ Obscure ]

				case RPC.MapState:
					{
						GuardScreen<MapScreen>();
						#region [ Assert ]
						if (exception) { return; }
						#endregion

						MapScreen zones = GetScreen<MapScreen>();
						Vector2 pos = message.ReadVector2();

						// The state is applied only when a current zone exists and the received
						// position differs from that zone's center. The animating check applies
						// only in that case.
						if (zones.m_currentMapZone != null && pos != zones.m_currentMapZone.zoneRect.Center)
						{
							GuardTrue(MapScreen.m_isAnimating);
							#region [ Assert ]
							if (exception) { return; }
							#endregion
							GetScreen<MapScreen>().ApplyMapScreenState(pos);
						}
						break;
					}
				case RPC.PredictDeath:
					{
						EnemyObj e = message.ReadEnemyObj();
						#region [ Assert ]
						if (exception) { return; }
						#endregion


						e.PredictDeath();

						break;
					}
				case RPC.Explode:
					{
						EnemyObj e = message.ReadEnemyObj();
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						bool fizzle = message.ReadBoolean();
						Slave.Explode(e, fizzle);
						break;
					}
				case RPC.Teleport:
					{
						EnemyObj enemy = message.ReadEnemyObj();
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						
						Vector2 pos = message.ReadVector2();
						enemy.setTeleportPos(pos);
						
						break;
					}
				case RPC.ApplyStatusEffectEnemy:
					{
						// The effect byte comes before the enemy id, matching the sender's order.
						// Bit 7 is the sound flag.
						var effect = message.ReadByte();
						EnemyObj e = message.ReadEnemyObj();
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						CharacterObj o = message.ReadPlayerClassObj();
						float duration = message.ReadSingle();
						bool playSound = effect > 127;

						Slave.ApplyStatusEffectEnemy(e, o, (StatusEffect)(effect & 127), duration, playSound);
	
						break;
					}
				case RPC.RemoveStatusEffectEnemy:
					{
						var effect = message.ReadByte();
						EnemyObj e = message.ReadEnemyObj();
						#region [ Assert ]
						if (exception) { return; }
						#endregion

						// The low seven bits give the effect and bit 7 gives the sound flag, as
						// packed by Master.RemoveStatusEffectEnemy.
						Slave.RemoveStatusEffectEnemy(e, (StatusEffect)(effect & 127), effect > 127);
						break;
					}
				case RPC.PreActivateRPEnemy:
					{
						EnemyObj source = message.ReadEnemyObj();
						EnemyObj e = message.ReadEnemyObj();
						// Only the enemy manager is guarded. The two enemies from ReadEnemyObj are
						// covered by the exception check.
						GuardNull(em);
						#region [ Assert ]
						if (exception) { return; }
						#endregion

						Vector2 position = message.ReadVector2();
						float summonValue = message.ReadSingle();
						Byte animType = message.ReadByte();
						Int32 enemyLevel = message.ReadInt32();
						sbyte requiredNumPlayers = message.ReadSByte();
						byte shieldRotationType = message.ReadByte();
						float shatterPercent = message.ReadSingle();
						float spawnDelay = message.ReadSingle();

						Slave.PreActivateRPEnemy(source, e, position, summonValue, animType, enemyLevel, requiredNumPlayers, shieldRotationType, shatterPercent, spawnDelay);

						break;
					}
				case RPC.ApplyPhase:
					{
						EnemyObj e = message.ReadEnemyObj();
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						Byte phase = message.ReadByte();
						Slave.ApplyPhase(e, phase);
						break;
					}
				case RPC.TimeScaleSync:
					{
						// While not accepting, the time scale byte is left unread and the message
						// still succeeds.
						if (AcceptTimeScale)
						{
							CreditsScreen.TimeScaleSync(message.ReadByte());
						}
						break;
					}
				case RPC.FinishGame:
					{
						CreditsScreen.FinishGame();
						break;
					}
				// Requires the map screen and auto-completes the selected level.
				case RPC.Cheat:
					{
						GuardScreen<MapScreen>();
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						GetScreen<MapScreen>().AutoBeatSelectedLevel();
						break;
					}
				case RPC.Secret:
					{
						Slave.Secret(message.ReadByte());
						break;
					}
				// One packed byte yields the six tweak flags, passed to ApplyState in order.
				case RPC.SyncGameTweaks:
					{
						bool[] tweaks = CustomTypes.UnPackBools(message.ReadByte());
						GameTweaksOptionsObj.ApplyState(tweaks[0], tweaks[1], tweaks[2], tweaks[3], tweaks[4], tweaks[5]);
						break;
					}
				case RPC.EndLoading:
					{
						sm.m_loadingScreen.EndLoading();
						break;
					}
				case RPC.RunConfettiAnimation:
					{
						Enemy_Buffer_Basic e = GuardNull(message.ReadEnemyObj() as Enemy_Buffer_Basic);
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						Slave.RunConfettiAnimation(e);

						break;
					}
				case RPC.BufferFindTargets:
					{
						Enemy_Buffer_Basic e = GuardNull(message.ReadEnemyObj() as Enemy_Buffer_Basic);
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						// The count leads the list, as written by Master.BufferFindTargets.
						UInt16 total = message.ReadUInt16();
						List<EnemyObj> l = new List<EnemyObj>();
						for (UInt16 i = 0; i < total; ++i)
						{
							// Any unresolved target aborts the whole message with exception set.
							l.Add(message.ReadEnemyObj());
							#region [ Assert ]
							if (exception) { return; }
							#endregion
						}

						Slave.BufferFindTargets(e, l);

						break;
					}
				case RPC.CastHorn:
					{
						Enemy_Buffer_Basic e = GuardNull(message.ReadEnemyObj() as Enemy_Buffer_Basic);
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						Byte type = message.ReadByte();
						Slave.CastHorn(e, type);

						break;
					}
				case RPC.CreditsSkipDialogue:
					{
						GuardScreen<CreditsScreen>();
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						Net.GetScreen<CreditsScreen>().NetworkCreditsSkipDialogue();

						break;
					}


				case RPC.CastWalls:
					{
						Boss_Prometheus e = GuardNull(message.ReadEnemyObj() as Boss_Prometheus);
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						Byte num = message.ReadByte();
						// Both arrays are sized from num, so num 0 yields empty arrays and no
						// reads.
						Byte[] id = new byte[num];
						Vector2[] p = new Vector2[num];
						for (int i = 0; i < num; ++i)
						{
							id[i] = message.ReadByte();
							p[i] = message.ReadVector2();
						}

						Slave.CastWalls(e, num, id, p);

						break;
					}
				// Both the player and the context object are guarded before UseContextObject runs.
				case RPC.ContextAction:
					{
						PlayerObj obj = GuardNull(GetPlayer(message.ReadByte()));
						ContextSensitiveObj contextSensitiveObj = GuardNull(ContextSensitiveObj.Get(message.ReadUInt16()));
						#region [ Assert ]
						if (exception) { return; }
						#endregion

						PlayerClassObj.UseContextObject(obj, contextSensitiveObj);

						break;
					}
				// Unlike CastWalls, the cast to Boss_Prometheus is not guarded here and throws on
				// a different enemy type.
				case RPC.CastSpread:
					{
						EnemyObj enemy = message.ReadEnemyObj();
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						((Boss_Prometheus)enemy).CastSpread();

						break;
					}
				case RPC.CastWallsStart:
					{
						EnemyObj enemy = message.ReadEnemyObj();
						#region [ Assert ]
						if (exception) { return; }
						#endregion

						((Boss_Prometheus)enemy).CastWall();

						break;
					}
				case RPC.PrometheusExplode:
					{
						EnemyObj enemy = message.ReadEnemyObj();
						#region [ Assert ]
						if (exception) { return; }
						#endregion

						((Boss_Prometheus)enemy).Explode();

						break;
					}
				// The screen guard runs before any field is read, so a rejected message leaves its
				// stats unread.
				case RPC.SendWrapUpStats:
					{
						GuardScreen<WrapUpScreen>();
						#region [ Assert ]
						if (exception) { return; }
						#endregion

						byte pIndex = message.ReadByte();
						int gold = message.ReadInt32();
						int DmgDealt = message.ReadInt32();
						int DmgTaken = message.ReadInt32();
						byte revives = message.ReadByte();
						int enemDefeated = message.ReadInt32();
						int currentMasteryPoints_A = message.ReadInt32();
						int currentMasteryPoints_B = message.ReadInt32();
						int currentMasteryPoints_X = message.ReadInt32();
						int currentMasteryPoints_Y = message.ReadInt32();

						Slave.SendWrapUpStats(pIndex, gold, DmgDealt, DmgTaken, revives, enemDefeated, currentMasteryPoints_A, currentMasteryPoints_B, currentMasteryPoints_X, currentMasteryPoints_Y);

						break;
					}
				case RPC.ParadeStats:
					{
						var sectionIndex = message.ReadByte();
						var pIndex = message.ReadByte();
						// The counter rises only for the second half of a player's kill table.
						if (sectionIndex == 2)
						{
							Net.numPlayerStatsUpdatedParade++;
						}

						// Section 1 fills indices 0 to 49. Any other section value fills 50 to 92.
						// Example: section 2 reads 43 Int32 values into indices 50 to 92.
						int start = (sectionIndex == 1) ? (0) : (50);
						int count = (sectionIndex == 1) ? (50) : (43);
						int end = start + count;

						// Each value is stored with a false third argument to SetNumEnemiesKilled.
						var player = GetPlayer(pIndex);
						for (int i = start; i < end; ++i)
						{
							int value = message.ReadInt32();
							player.SetNumEnemiesKilled(i, value, false);
						}
						break;
					}
				// Ends the picture screen by running its exit transition, but only if that screen
				// exists.
				case RPC.EndPictureScreen:
					{
						GuardScreen<PictureScreen>();
						#region [ Assert ]
						if (exception) { return; }
						#endregion

						Net.GetScreen<PictureScreen>().OnExitTransition();
						break;
					}
				case RPC.CharonDoom:
					{
						Boss_Charon charon = GuardNull(message.ReadEnemyObj() as Boss_Charon);
						#region [ Assert ]
						if (exception) { return; }
						#endregion
						// The player's current class is passed as the CharacterObj that receives
						// the doom.
						CharacterObj c = GetPlayer(message.ReadByte()).currentPlayerClass;
						charon.ApplyDoomNet(c);
						break;
					}

					#endregion

					#endregion
			}
		}
		#endregion [ Enquiry ]
	}
}
