/*
 * Copies one player's progress fields between peers in two forms. Record and Replay write and read
 * the whole set as a single binary stream. Send splits the same data into ten Ordered packets, and
 * Load applies them one section at a time. Every Send packet starts with a 42 marker byte, the
 * player index and a section number from 1 to 10, and Load switches on that section number. Each
 * writer and its reader must visit the same fields, loops and bool groups in the same order and
 * width, and both peers must hold the same Net.sm.stageNameList, because only stage states travel,
 * not names.
 */
using System;
using System.IO;
using static BlitNet;

namespace Brawler2D
{
    // Synchronizes SaveManager buffers, (not actual save file), not the room player, also note how I do bools.. NO ONE NEEDS TO SEE THAT!
    class NetSave
    {
        // Encode
        public static void Record        (PlayerObj player,                                   BinaryWriter w )
        {
            // The stream opens with the player index and controller index so that Replay can
            // activate the player before it assigns anything else. The byte cast truncates indices
            // above 255.
            w.Write((byte)player.playerIndex);

            // Replay reads this value and the next one with ReadSByte, so both must reach the
            // stream as single signed bytes or every later field shifts.
            w.Write(player.controllerIndex);
            w.Write(player.profileIndex);

            // Each class type is written as one byte, and Replay casts it back to ClassType.
            w.Write((byte)player.firstSwappableClassType);
            w.Write((byte)player.secondSwappableClassType);

            // Replay reads this with ReadByte, so it must be written as a single byte.
            w.Write(player.newGamePlusCount);

            // BinaryWriter.Write(string) writes a length prefix and then the text, which is
            // exactly what Replay's ReadString consumes.
            w.Write(player.playerName);

            w.Write(player.goldCollected);

            w.Write(player.mapObjectiveTextIndex);

            w.Write((byte)player.dialogueDisplayType);

            w.Write(player.currentMap);
            w.Write(player.currentStage);
            w.Write(player.numBaseCampVisits);
            // The cast fixes this field to a 4-byte single on the stream, matching Replay's
            // ReadSingle whatever type totalTimePlayed has.
            w.Write((float)player.totalTimePlayed);
            w.Write(player.totalGoldCollected);

            // Each PackBools call packs eight flags into one written value, and ReadBools in
            // Replay unpacks them by position. The argument order here and there must match
            // exactly. The five groups give 40 slots.
            w.Write(
                CustomTypes.PackBools(
                    player.skillTreeTutorialComplete,
                    player.equipmentTutorialComplete,
                    player.treasuryTutorialComplete,
                    player.newGameIntroComplete,
                    player.demoCompleted,
                    player.promNoteTutorialComplete,
                    player.warmongerTutorialComplete,
                    player.masteryTutorialComplete));

            w.Write(
                CustomTypes.PackBools(
                    player.act1Seen,
                    player.act2Seen,
                    player.act3Seen,
                    player.act4Seen,
                    player.act5Seen,
                    player.act6Seen,
                    player.act7Seen,
                    player.act8Seen));

            w.Write(
                CustomTypes.PackBools(
                    player.act9Seen,
                    player.act10Seen,
                    player.enableEasyMode,
                    player.enablePromNoteHints,
                    player.allowSameClass,
                    player.sameClassVisible,
                    player.disableArrowIndicators,
                    player.enableColorBlindMode));

            w.Write(
                CustomTypes.PackBools(
                    player.END_FALSE,
                    player.CAVE_ENTER,
                    player.END_TRUE,
                    player.END_DECISION,
                    player.END_TWO,
                    player.COMBO_AIR_CRIT,
                    player.warmongerSpeech2Complete,
                    player.easyModeTutorialComplete));

            // The last group holds six real flags and two false padding slots. Unlike the Send
            // version, it carries m_justJoinedGame and m_isHost.
            w.Write(
                CustomTypes.PackBools(
                    player.discountTutorialComplete,
                    player.skillTreeUnlocked,
                    player.reviveTutorialComplete,
                    player.m_justJoinedGame,
                    player.m_isHost,
                    player.enableDeafMode,
                    false,
                    false));

            // Writes sixteen bytes: classes 1 to 4, each with slots 0 to 3, in class-major order.
            // Replay reads the same count in the same order.
            for ( int i = 1; i < 5; ++i )
                for ( int k = 0; k < 4; ++k )
                    w.Write((byte)player.GetEquippedEquipment((ClassType)i, (EquipmentSlotType)k));

            // Skill types 2 to 89 give 88 values, then types 90 to 179 give 90 values. Splitting
            // the loop writes the same bytes as one loop would and matches Send's sections 4 and
            // 5. Replay reads each value as a signed byte.
            for ( int i = 2; i < 90; ++i )
                w.Write(player.GetSkillLevel((SkillType)i));

            for ( int i = 90; i < 180; ++i )
                w.Write(player.GetSkillLevel((SkillType)i));

            // Writes 64 equipment states, for types 1 to 64, one byte each.
            for ( int i = 1; i < 65; ++i )
                w.Write((byte)player.GetEquipmentState((EquipmentType)i));

            // Mastery points go as 16-bit values, 31 for types 1 to 31 and then 33 for types 32 to
            // 64. A count outside the short range is narrowed by the cast; for example, 40000
            // becomes -25536 in an unchecked context.
            for ( int i = 1; i < 32; ++i )
                w.Write((short)player.GetCurrentMasteryPoints((EquipmentType)i));

            for ( int i = 32; i < 65; ++i )
                w.Write((short)player.GetCurrentMasteryPoints((EquipmentType)i));

            // Count >> 1 halves the stage list, rounding down. With 7 names the first loop writes
            // indices 0 to 2 and the second writes 3 to 6. States are keyed only by list position.
            for ( int i = 0; i < Net.sm.stageNameList.Count >> 1; ++i )
                w.Write((byte) player.GetStageState( Net.sm.stageNameList[i] ));

            for ( int i = Net.sm.stageNameList.Count >> 1; i < Net.sm.stageNameList.Count; ++i )
                w.Write((byte) player.GetStageState( Net.sm.stageNameList[i] ));
        }

        // Decode
        public static void Replay        (BinaryReader r )
        {
            // decoy receives the two padding slots of the last bool group, and its value is
            // discarded.
            bool decoy;

            // ReadByte widens the unsigned byte to int, so indices 0 to 255 come back unchanged.
            int playerIndex = r.ReadByte();
            sbyte controllerIndex = r.ReadSByte();
            // The player is activated from the received controller and player indices rather than
            // looked up. Every later read in Replay assigns into this object.
            PlayerObj player = Net.pm.ActivatePlayer( controllerIndex, playerIndex, false );
            player.profileIndex = r.ReadSByte();

            // This swap uses the class the player already has, before the two received class types
            // overwrite it. The swap at the end of Replay applies the received first class.
            player.SwapClass( PlayerSpawnAnimType.None, player.firstSwappableClassType );
            player.firstSwappableClassType = (ClassType)r.ReadByte();
            player.secondSwappableClassType = (ClassType)r.ReadByte();

            player.newGamePlusCount = r.ReadByte();

            player.playerName = r.ReadString ();

            player.goldCollected = r.ReadInt32();

            player.mapObjectiveTextIndex = r.ReadByte();

            player.dialogueDisplayType = (DialogueDisplayType) r.ReadByte();

            player.currentMap = r.ReadString ();
            player.currentStage = r.ReadString ();
            player.numBaseCampVisits = r.ReadInt32();
            player.totalTimePlayed = r.ReadSingle();
            player.totalGoldCollected = r.ReadInt32();

            // The groups are unpacked in the order Record packed them. Reordering either side
            // shifts every flag after the change.
            CustomTypes.ReadBools(r,
                out player.skillTreeTutorialComplete,
                out player.equipmentTutorialComplete,
                out player.treasuryTutorialComplete,
                out player.newGameIntroComplete,
                out player.demoCompleted,
                out player.promNoteTutorialComplete,
                out player.warmongerTutorialComplete,
                out player.masteryTutorialComplete );

            CustomTypes.ReadBools(r,
                out player.act1Seen,
                out player.act2Seen,
                out player.act3Seen,
                out player.act4Seen,
                out player.act5Seen,
                out player.act6Seen,
                out player.act7Seen,
                out player.act8Seen );

            CustomTypes.ReadBools(r,
                out player.act9Seen,
                out player.act10Seen,
                out player.enableEasyMode,
                out player.enablePromNoteHints,
                out player.allowSameClass,
                out player.sameClassVisible,
                out player.disableArrowIndicators,
                out player.enableColorBlindMode );

            CustomTypes.ReadBools(r,
                out player.END_FALSE,
                out player.CAVE_ENTER,
                out player.END_TRUE,
                out player.END_DECISION,
                out player.END_TWO,
                out player.COMBO_AIR_CRIT,
                out player.warmongerSpeech2Complete,
                out player.easyModeTutorialComplete );

            // m_justJoinedGame and m_isHost take the sender's values here, and the final two slots
            // go to decoy.
            CustomTypes.ReadBools(r,
                out player.discountTutorialComplete,
                out player.skillTreeUnlocked,
                out player.reviveTutorialComplete,
                out player.m_justJoinedGame,
                out player.m_isHost,
                out player.enableDeafMode,                
                out decoy,
                out decoy );

            // Reads exactly 16 bytes to match Record. Only the class and equipment type are passed
            // to EquipEquipment, so k serves only as a counter.
            for ( int i = 1; i < 5; ++i )
                for ( int k = 0; k < 4; ++k )
                    player.EquipEquipment( (ClassType)i, (EquipmentType) r.ReadByte() );

            // The signed byte reads mirror Record's two loops, 88 values and then 90.
            for ( int i = 2; i < 90; ++i )
                player.SetSkillLevel( (SkillType)i, r.ReadSByte() );

            for ( int i = 90; i < 180; ++i )
                player.SetSkillLevel( (SkillType)i, r.ReadSByte() );

            // Load passes the same false, and the same true, true, false to SetStageState, so both
            // decode paths apply values the same way.
            for ( int i = 1; i < 65; ++i )
                player.SetEquipmentState( (EquipmentType)i, (EquipmentState) r.ReadByte(), false );

            for ( int i = 1; i < 32; ++i )
                player.SetMasteryPoints( (EquipmentType)i, r.ReadInt16(), false );

            for ( int i = 32; i < 65; ++i )
                player.SetMasteryPoints( (EquipmentType)i, r.ReadInt16(), false );

            // Stage states are assigned by list position, so the result is correct only when
            // Net.sm.stageNameList matches the sender's list name for name.
            for ( int i = 0; i < Net.sm.stageNameList.Count >> 1; ++i )
                player.SetStageState( Net.sm.stageNameList[i], (StageState) r.ReadByte(), true, true, false );

            for ( int i = Net.sm.stageNameList.Count >> 1; i < Net.sm.stageNameList.Count; ++i )
                player.SetStageState( Net.sm.stageNameList[i], (StageState) r.ReadByte(), true, true, false );


            // Apply changes
            player.UpdateAllClassLevels();
            player.InitializeInputIcons();

            // The current class resets its states before the final swap to the received
            // firstSwappableClassType.
            player.currentPlayerClass.ResetStates( true );
            player.SwapClass( PlayerSpawnAnimType.None, player.firstSwappableClassType );
        }


        /// <summary>
        /// Each of the ten packets repeats the 42 marker and the player index, so Load can place
        /// any section on its own. Packet 1 leaves out controllerIndex, profileIndex and both class
        /// types. Its last bool group carries four flags, without m_justJoinedGame and m_isHost,
        /// followed by four false slots.
        /// </summary>
        public static void Send        (PlayerObj player )
        {
            // Send all SaveManager data

            Ordered.Make()
                .Put( new byte[] { 42 } )
                .Put( new byte[] { (byte)player.playerIndex } )
                .Put( new byte[] { 1 } )
                .Put( new byte[] { player.newGamePlusCount } )
                .Put( player.playerName )
                .Put( player.goldCollected )
                .Put( new byte[] { player.mapObjectiveTextIndex } )
                .Put( new byte[] { (byte)player.dialogueDisplayType } )
                .Put( player.currentMap )
                .Put( player.currentStage )
                .Put( player.numBaseCampVisits )
                .Put( (float)player.totalTimePlayed )
                .Put( player.totalGoldCollected )
                .Put(
                        player.skillTreeTutorialComplete,
                        player.equipmentTutorialComplete,
                        player.treasuryTutorialComplete,
                        player.newGameIntroComplete,
                        player.demoCompleted,
                        player.promNoteTutorialComplete,
                        player.warmongerTutorialComplete,
                        player.masteryTutorialComplete )
                .Put(
                        player.act1Seen,
                        player.act2Seen,
                        player.act3Seen,
                        player.act4Seen,
                        player.act5Seen,
                        player.act6Seen,
                        player.act7Seen,
                        player.act8Seen )
                .Put(
                        player.act9Seen,
                        player.act10Seen,
                        player.enableEasyMode,
                        player.enablePromNoteHints,
                        player.allowSameClass,
                        player.sameClassVisible,
                        player.disableArrowIndicators,
                        player.enableColorBlindMode )
                .Put(
                        player.END_FALSE,
                        player.CAVE_ENTER,
                        player.END_TRUE,
                        player.END_DECISION,
                        player.END_TWO,
                        player.COMBO_AIR_CRIT,
                        player.warmongerSpeech2Complete,
                        player.easyModeTutorialComplete )
                .Put(
                        player.discountTutorialComplete,
                        player.skillTreeUnlocked,
                        player.reviveTutorialComplete,
                        player.enableDeafMode,
                        false,
                        false,
                        false,
                        false )
            .Send();

            // Section 2 is only the three-byte header. Load's case 2 reads nothing more, so the
            // section only leads to the UpdateAllClassLevels call at the end of Load.
            Ordered.Make()
                .Put( new byte[] { 42 } )
                .Put( new byte[] { (byte)player.playerIndex } )
                .Put( new byte[] { 2 } )
            .Send();

            // Make starts the packet, and the static Ordered.Put calls in the loop keep appending
            // to that same pending packet until Send. No other Ordered packet may be built between
            // this Make and the Send below.
            Ordered.Make()
                .Put( new byte[] { 42 } )
                .Put( new byte[] { (byte)player.playerIndex } )
                .Put( new byte[] { 3 } );

            // Adds the same 16 equipment bytes, in the same class-major order, as Record.
            for ( int i = 1; i < 5; ++i )
                for ( int k = 0; k < 4; ++k )
                    Ordered
                        .Put( new byte[] { (byte) player.GetEquippedEquipment( (ClassType)i, (EquipmentSlotType)k ) } );

            Ordered.Send();



            // Load reads each skill value with ReadSByte, so the Put overload chosen for
            // GetSkillLevel's type must emit one byte. This section carries 88 values.
            Ordered.Make()
                .Put( new byte[] { 42 } )
                .Put( new byte[] { (byte)player.playerIndex } )
                .Put( new byte[] { 4 } );

            for ( int i = 2; i < 90; ++i )
                Ordered.Put( player.GetSkillLevel( (SkillType)i ) );

            Ordered.Send();




            // Section 5 carries the remaining 90 skill values, types 90 to 179.
            Ordered.Make()
                .Put( new byte[] { 42 } )
                .Put( new byte[] { (byte)player.playerIndex } )
                .Put( new byte[] { 5 } );

            for ( int i = 90; i < 180; ++i )
                Ordered.Put( player.GetSkillLevel( (SkillType)i ) );

            Ordered.Send();



            // Section 6 carries 64 equipment-state bytes after the header.
            Ordered.Make()
                .Put( new byte[] { 42 } )
                .Put( new byte[] { (byte)player.playerIndex } )
                .Put( new byte[] { 6 } ); // New Section

            for ( int i = 1; i < 65; ++i )
                Ordered.Put( new byte[] { (byte) player.GetEquipmentState((EquipmentType)i) } );

            Ordered.Send();




            // Sections 7 and 8 send mastery as shorts, 31 and then 33 values, which is 62 and 66
            // payload bytes.
            Ordered.Make()
                .Put( new byte[] { 42 } )
                .Put( new byte[] { (byte)player.playerIndex } )
                .Put( new byte[] { 7 } ); // New Section

            for ( int i = 1; i < 32; ++i )
                Ordered.Put( (short) player.GetCurrentMasteryPoints((EquipmentType)i) );

            Ordered.Send();




            Ordered.Make()
                .Put( new byte[] { 42 } )
                .Put( new byte[] { (byte)player.playerIndex } )
                .Put( new byte[] { 8 } ); // New Section

            for ( int i = 32; i < 65; ++i )
                Ordered.Put( (short) player.GetCurrentMasteryPoints((EquipmentType)i) );

            Ordered.Send();

            
            
            // The stage halves follow the same rounding as Record. With 7 names, section 9 carries
            // 3 bytes and section 10 carries 4.
            Ordered.Make()
                .Put( new byte[] { 42 } )
                .Put( new byte[] { (byte)player.playerIndex } )
                .Put( new byte[] { 9 } ); // New Section

            for ( int i = 0; i < Net.sm.stageNameList.Count >> 1; ++i )
                Ordered.Put( new byte[] { (byte) player.GetStageState( Net.sm.stageNameList[i] ) } );
            
            Ordered.Send();




            Ordered.Make()
                .Put( new byte[] { 42 } )
                .Put( new byte[] { (byte)player.playerIndex } )
                .Put( new byte[] { 10 } ); // New Section

            for ( int i = Net.sm.stageNameList.Count >> 1; i < Net.sm.stageNameList.Count; ++i )
                Ordered.Put( new byte[] { (byte) player.GetStageState( Net.sm.stageNameList[i] ) } );

            Ordered.Send();
        }

        // For sections too big for these limiting packets.
        public static void Load        (UInt64 author, BinaryReader message )
        {
            // Load starts reading at the player index, so the reader must already sit past the
            // leading 42 marker that Send writes.
            int playerIndex = message.ReadByte();
            int section = message.ReadByte();
            // Looks up a player that already exists at this index. Unlike Replay, nothing is
            // activated here.
            PlayerObj player = GameController.g_game.PlayerManager.GetPlayerAtPlayerIndex( playerIndex );

            switch( section )
            {
                // Any section number outside 1 to 10 throws.
                default:
                    throw new Exception( "Forgot to implement NetSave Transfer" );


                // Only section 1 resets the player. Any section applied before it would be
                // followed by this reset.
                case 1:
                {
                    player.SetTutorialInputDisabling(false);
                    player.m_doppleGanger.Visible = false;

                    player.mapObjectiveTextIndex = 0;
                    player.ResetAllClasses(true, true);

                    SaveManager.ResetStats(player);
                    // The profile index is derived as a negative number from the player index. For
                    // example, index 0 becomes -1 and index 2 becomes -3, so a non-negative player
                    // index never gives zero or a positive value.
                    player.profileIndex = (sbyte)(-(playerIndex + 1));


                    player.newGamePlusCount = message.ReadByte();

                    // Strings are read with ReadUTF8 here, matching Send's Put(string) rather than
                    // Replay's ReadString.
                    player.playerName = message.ReadUTF8();

                    player.goldCollected = message.ReadInt32();

                    player.mapObjectiveTextIndex = message.ReadByte();

                    player.dialogueDisplayType = (DialogueDisplayType) message.ReadByte();

                    player.currentMap = message.ReadUTF8();
                    player.currentStage = message.ReadUTF8();
                    player.numBaseCampVisits = message.ReadInt32();
                    player.totalTimePlayed = message.ReadSingle();
                    player.totalGoldCollected = message.ReadInt32();

                    CustomTypes.ReadBools(message,
                        out player.skillTreeTutorialComplete,
                        out player.equipmentTutorialComplete,
                        out player.treasuryTutorialComplete,
                        out player.newGameIntroComplete,
                        out player.demoCompleted,
                        out player.promNoteTutorialComplete,
                        out player.warmongerTutorialComplete,
                        out player.masteryTutorialComplete );

                    CustomTypes.ReadBools(message,
                        out player.act1Seen,
                        out player.act2Seen,
                        out player.act3Seen,
                        out player.act4Seen,
                        out player.act5Seen,
                        out player.act6Seen,
                        out player.act7Seen,
                        out player.act8Seen );

                    CustomTypes.ReadBools(message,
                        out player.act9Seen,
                        out player.act10Seen,
                        out player.enableEasyMode,
                        out player.enablePromNoteHints,
                        out player.allowSameClass,
                        out player.sameClassVisible,
                        out player.disableArrowIndicators,
                        out player.enableColorBlindMode );

                    CustomTypes.ReadBools(message,
                        out player.END_FALSE,
                        out player.CAVE_ENTER,
                        out player.END_TRUE,
                        out player.END_DECISION,
                        out player.END_TWO,
                        out player.COMBO_AIR_CRIT,
                        out player.warmongerSpeech2Complete,
                        out player.easyModeTutorialComplete );

                    // The four decoy slots match the four false values that Send pads the last
                    // group with. m_justJoinedGame and m_isHost are not read from this packet.
                    bool decoy;
                    CustomTypes.ReadBools(message,
                        out player.discountTutorialComplete,
                        out player.skillTreeUnlocked,
                        out player.reviveTutorialComplete,
                        out player.enableDeafMode,
                        out decoy,
                        out decoy,
                        out decoy,
                        out decoy );
                }
                break;

                case 2:
                break;

                case 3:
                {
                    // Reads section 3's 16 equipment bytes, class-major, with slots in order
                    // within each class.
                    for ( int i = 1; i < 5; ++i )
                        for ( int k = 0; k < 4; ++k )
                            player.EquipEquipment( (ClassType)i, (EquipmentType)message.ReadByte() );
                }
                break;


                case 4:
                {
                    for ( int i = 2; i < 90; ++i )
                        player.SetSkillLevel( (SkillType)i, message.ReadSByte() );
                }
                break;

                case 5:
                {
                    for ( int i = 90; i < 180; ++i )
                        player.SetSkillLevel( (SkillType)i, message.ReadSByte() );
                }
                break;

                case 6:
                {
                    for ( int i = 1; i < 65; ++i )
                        player.SetEquipmentState( (EquipmentType)i, (EquipmentState) message.ReadByte(), false );
                }
                break;

                case 7:
                {
                    for ( int i = 1; i < 32; ++i )
                        player.SetMasteryPoints( (EquipmentType)i, message.ReadInt16(), false );
                }
                break;

                case 8:
                {
                    for ( int i = 32; i < 65; ++i )
                        player.SetMasteryPoints( (EquipmentType)i, message.ReadInt16(), false );
                }
                break;

                case 9:
                {
                    // The local list is halved with the same rounding as the sender's, so both
                    // lists need the same length for sections 9 and 10 to split at the same index.
                    for ( int i = 0; i < Net.sm.stageNameList.Count >> 1; ++i )
                        player.SetStageState( Net.sm.stageNameList[i], (StageState) message.ReadByte(), true, true, false );
                }
                break;

                case 10:
                {
                    for ( int i = Net.sm.stageNameList.Count >> 1; i < Net.sm.stageNameList.Count; ++i )
                        player.SetStageState( Net.sm.stageNameList[i], (StageState) message.ReadByte(), true, true, false );
                }
                break;
            }

            // Runs after every section, including section 2, so class levels are recomputed as
            // each piece arrives.
            player.UpdateAllClassLevels();
        }
    }
}
