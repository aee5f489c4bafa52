/*
 * Records a play session to a file in the user's Personal folder and plays it back. The file
 * starts with a header: the online and master flags, a player count, each player's save and the
 * RNG seed. Records follow, each led by a tag byte that peek reads without consuming it. A tag of
 * 0 starts a frame record or a boolean record, and a tag from 1 to 255 starts a network message
 * with that many bytes. The single instance in global serves recording when it holds a writer and
 * replay when it holds a reader, and CleanUp ends either mode.
 */
using JalmeVik;
using cs.Blit;
using System;
using System.IO;

namespace Brawler2D {
   public class Recording
   {
      /// <summary>
      /// The only live instance, or null when neither recording nor replaying; the static record
      /// and replay properties are derived from it.
      /// </summary>
      public static Recording global = null;
      public ulong frame;
      public bool skipping;

      int activePlayerCount;
      /// <summary>
      /// True only for an instance built by the parameterless constructor, because only that
      /// constructor sets reader.
      /// </summary>
      public static bool replay {
         get {
            return global != null && global.reader != null;
         }
      }
      public static bool record {
         get {
            return global != null && global.writer != null;
         }
      }

      /// <summary>
      /// Reads one byte and moves the stream back by one, so the next read starts on the same tag
      /// byte.
      /// </summary>
      public byte peek() {
         byte value = reader.ReadByte();
         reader.BaseStream.Position -= 1;
         return value;
      }

      /// <summary>
      /// When ENABLE_REPLAY is off, global stays null, so record stays false and every recording
      /// call is skipped.
      /// </summary>
      public static void Make(int n) {
         if (GlobalEV.ENABLE_REPLAY) {
            global = new Recording(n);
         }
      }

      private Recording(int numActivePlayers) {
         // Gives "Recording.fmfr_22C" with the cheat flag set and "Recording.fmfr_22R" without it,
         // so replay only finds a file written with the same flag.
         string filename = "Recording.fmfr_" + 22 + (GlobalEV.ENABLE_ONLINE_CHEAT ? "C" : "R");
         string folderName = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);         
         
         // FileMode.Create overwrites an existing file, so each recording replaces the previous
         // one.
         stream = File.Open(folderName+"\\" + filename, FileMode.Create, FileAccess.Write);
         writer = new BinaryWriter(stream);

         // The header fields must stay in this order, because the replay constructor reads them
         // back in the same sequence.
         writer.Write(BlitNet.Online);
         writer.Write(BlitNet.Lobby.IsMaster);
         
         activePlayerCount = numActivePlayers;
         // Stored as a single byte, so a count above 255 wraps on the way back in.
         writer.Write((byte) numActivePlayers);
         for (int i = 0; i < Net.pm.activePlayerArray_count; i++) {
            NetSave.Record(Net.pm.activePlayerArray[i], writer);
         }

         writer.Write(RNG.seed.state);
         writer.Write(RNG.seed.delta);

      }

      /// <summary>
      /// Rebuilds the recorded start state: it clears the net-tracked objects, restores the flags,
      /// players and RNG seed from the header, and loads a starting screen.
      /// </summary>
      private Recording() { //for making a replay instance

         ArenaZone.NetReset();
         EnemyObj.NetReset();
         TriggerObj.NetReset();
         LogicSet.NetReset();
         ContextSensitiveObj.NetReset();
         TransitionZone.NetReset();
         
         string filename = "Recording.fmfr_" + 22 + (GlobalEV.ENABLE_ONLINE_CHEAT ? "C" : "R");
         string folderName = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);         
         
         stream = File.Open(folderName+"\\" + filename, FileMode.Open, FileAccess.Read);
         reader = new BinaryReader(stream);


         BlitNet.Online = reader.ReadBoolean();
         BlitNet.Lobby.IsMaster = reader.ReadBoolean();
         // Clears and deactivates every player so that only the players restored by NetSave.Replay
         // are active.
         Net.pm.ResetAllPlayerStates(true);

         Net.pm.DeactivateAllPlayers();
         activePlayerCount = reader.ReadByte();

         for (int i = 0; i < activePlayerCount; i++) {
            NetSave.Replay(reader);
         }


         ushort state = reader.ReadUInt16();
         byte delta = reader.ReadByte();

         // Seeding with the recorded state and delta makes the replay draw the same random numbers
         // as the recorded session.
         RNG.srand(state, delta);

         for (int i = 0; i < Net.pm.activePlayerArray_count; i++) {

            Net.pm.activePlayerArray[i].ClearDialoguesSeen();
         }

         // Player 0's progress picks the screen, and the first matching branch from act 9 down
         // wins. Example: act7Seen is true, act8Seen is false, and Level_W05_TitanBoss_01 is below
         // COMPLETE_4_STAR, so Cutscene_Act7 loads.
         PlayerObj player = Net.pm.GetPlayerAtPlayerIndex(0);

         if (!player.newGameIntroComplete) {
            Net.sm.LoadScreen("Cutscene_W01_GameIntro_01", player.controllerIndex);
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Cut Scenes/Intro/sfx_cutscene_intro_start");
         } else if (player.act9Seen) {
            player.act9Seen = true;
            Net.sm.LoadScreen("Cutscene_Act9", player.controllerIndex);
         } else if (player.act8Seen || player.GetStageState("Level_W05_TitanBoss_01") >= StageEV.COMPLETE_4_STAR) {
            player.act8Seen = true;
            Net.sm.LoadScreen("Cutscene_Act8", player.controllerIndex);
         }else if (player.act7Seen) {
            player.act7Seen = true;
            Net.sm.LoadScreen("Cutscene_Act7", player.controllerIndex);
         }else if (player.act6Seen || player.GetStageState("Level_W03_TitanBoss_01") >= StageEV.COMPLETE_4_STAR) {
            player.act6Seen = true;
            Net.sm.LoadScreen("Cutscene_Act6", player.controllerIndex);
         }else if (player.act5Seen || player.GetStageState("Level_W03_01") >= StageEV.COMPLETE_4_STAR) {
            player.act5Seen = true;
            Net.sm.LoadScreen("Cutscene_Act5", player.controllerIndex);
         }else if (player.act4Seen || player.GetStageState("Level_W04_KeyGate_01") >= StageEV.COMPLETE_4_STAR) {
            player.act4Seen = true;
            Net.sm.LoadScreen("Cutscene_Act4", player.controllerIndex);
         } else if (player.act3Seen || player.GetStageState("Level_W02_Interlude_02") >= StageEV.COMPLETE_4_STAR) {
            player.act3Seen = true;
            Net.sm.LoadScreen("Cutscene_Act3", player.controllerIndex);
         }else if (player.act2Seen || player.GetStageState("Cutscene_W02_LocationIntel_01") >= StageEV.COMPLETE_4_STAR) {
            player.act2Seen = true;
            Net.sm.LoadScreen("Cutscene_Act2", player.controllerIndex);
         }else if (player.act1Seen || player.GetStageState("Level_W01_02") >= StageEV.COMPLETE_4_STAR) {
            player.act1Seen = true;
            Net.sm.LoadScreen("Cutscene_Act1", player.controllerIndex);
         } else {
            Net.sm.LoadScreen("Camp", player.controllerIndex);
         }
         // Processes every message recorded before the first frame and stops at the first tag of 0
         // or at the end of the file.
         do { } while (MessageReplay());


      }

      /// <summary>
      /// Writes a frame record: tag 0, the frame's elapsed seconds, then the input state in the
      /// same order that ReplayFrame reads it.
      /// </summary>
      public void Record(float elapsedSeconds) {
         frame++;
         writer.Write((byte) 0);
         writer.Write(elapsedSeconds);
         Net.im.Record(writer);
         for (int i = 0; i < Net.pm.activePlayerArray_count; i++) {
            Net.pm.activePlayerArray[i].inputMap.Record(writer);
         }
         Net.g.m_inputMap.Record(writer);
      }


      /// <summary>
      /// Reads at most 255 bytes, so the length fits in the tag byte. A length of 0 is rejected
      /// because a tag of 0 would be read back as a frame. The returned reader sits on a copy of
      /// the bytes, since the incoming reader has already been read past them.
      /// </summary>
      public BinaryReader Record(ulong author, BinaryReader message) {
         byte[] bytes = message.ReadBytes(byte.MaxValue);
         if (bytes.Length == 0)
            throw new Exception("Attempting to record message of size 0");
         writer.Write((byte) bytes.Length);
         writer.Write(bytes);
         writer.Write(author);
         return new BinaryReader(new MemoryStream(bytes));
      }

      /// <summary>
      /// Shares tag 0 with frame records, so replay must ask for booleans and frames in the same
      /// order they were written.
      /// </summary>
      public void Bool(bool v) {
         writer.Write((byte) 0);
         writer.Write(v);
      }

      /// <summary>
      /// Returns v unchanged, so a call can wrap a condition inline and still record it.
      /// </summary>
      public static bool RecordBoolIfRecording(bool v) {
         if (record) {
            global.Bool(v);
         }
         return v;
      }

      /// <summary>
      /// Returns false without consuming anything when a message is next. At the end of the file it
      /// switches to the title screen and also returns false.
      /// </summary>
      public bool Bool() {
         try {
            if (peek() == 0) {

               reader.ReadByte();
               return reader.ReadBoolean();
            }
         } catch (System.IO.EndOfStreamException) {
            Net.sm.LoadScreen(ScreenType.Title, "");
         }
         return false;

      }

      /// <summary>
      /// Returns 0 without consuming anything when a message is pending, so messages must be
      /// drained with MessageReplay first. Otherwise it returns the recorded elapsed seconds.
      /// </summary>
      public float ReplayFrame() {
         
         try {
            if (peek() > 0)
               return 0;
            frame++;
            reader.ReadByte();
            float elapsedSeconds = reader.ReadSingle();
            Net.im.Replay(reader);
            for (int i = 0; i < Net.pm.activePlayerArray_count; i++) {
               Net.pm.activePlayerArray[i].inputMap.Replay(reader);
            }
            Net.g.m_inputMap.Replay(reader);
            return elapsedSeconds;
         } catch (System.IO.EndOfStreamException) {
            Net.sm.LoadScreen(ScreenType.Title, "");
         }
         return 0;
      }


      /// <summary>
      /// Returns true after it reads and dispatches one message. It returns false at a tag of 0 or
      /// at the end of the file, and both of those paths clear skipping.
      /// </summary>
      public bool MessageReplay() {
         try {
            byte len = peek();
            if (len > 0) {
               reader.ReadByte();
               byte[] bytes = reader.ReadBytes(len);
               ulong author = reader.ReadUInt64();
               
               Net.TryProcessMessage(author, new BinaryReader(new MemoryStream(bytes)));
               return true;
            } 
         } catch (System.IO.EndOfStreamException) {
            Net.sm.LoadScreen(ScreenType.Title, "");
         }
         skipping = false;
         return false;
      }

      public static void Replay() {
         if (GlobalEV.ENABLE_REPLAY) {
            global = new Recording();
         }
      }

      public FileStream stream;
      public BinaryWriter writer;

      public BinaryReader reader;

      public static bool showJumpError;
      public static float showJumpErrorCount;

      /// <summary>
      /// Flushes before closing so buffered data reaches the file. Setting global to null
      /// afterwards makes record and replay both read false.
      /// </summary>
      public static void CleanUp() {
         if (Recording.record) {
            global.stream.Flush();
         }
         if (Recording.record) {
            global.writer.Close();
            global.writer.Dispose();
            global.stream.Dispose();
         }
         if (Recording.replay) {
            global.reader.Close();
            global.reader.Dispose();
            global.stream.Dispose();
         }
         global = null;
      }
   }
}
