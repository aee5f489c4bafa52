#pragma warning disable 1591

namespace Brawler2D.Resources {
    internal partial class LocStrings {
        
        /// <summary>
        /// Every property below follows the same pattern. The getter passes a literal key and
        /// resourceCulture to ResourceManager.GetString and returns the result unchanged. It adds
        /// no null check and no fallback text. With a System.Resources.ResourceManager, a key with
        /// no entry yields null, and a null culture makes the lookup use the current UI culture.
        /// Callers that concatenate, measure or draw the string should therefore handle a null
        /// result.
        /// </summary>
        internal static string LOC_ID_OPTIONS_SKIP_GAME_DIALOGUE_DESCRIPTION {
            // Only a getter is declared, so the returned text cannot be replaced through this
            // property at run time. To change what it returns, edit the resource entry or change
            // resourceCulture before the next read.
            get {
                // The key is a literal and is not built from the property name. Renaming the
                // property leaves the lookup unchanged, but editing the literal quietly points it
                // at a different entry. A typo here still compiles and is only noticed at run
                // time, when the lookup finds nothing.
                return ResourceManager.GetString("LOC_ID_OPTIONS_SKIP_GAME_DIALOGUE_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reading this property twice does the lookup twice. Code that reads the text every frame
        /// pays the resource lookup on each read, because nothing here caches it.
        /// </summary>
        internal static string LOC_ID_OPTIONS_SKIP_GENERAL {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_SKIP_GENERAL", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_TOGGLE_FULLSCREEN {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_TOGGLE_FULLSCREEN", resourceCulture);
            }
        }
        
        /// <summary>
        /// OPTIONS_WINDOW and OPTIONS_WINDOW_NO_BORDER are separate entries even though one key is
        /// a prefix of the other. Editing the translation of one does not change the other.
        /// </summary>
        internal static string LOC_ID_OPTIONS_WINDOW {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_WINDOW", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_WINDOW_NO_BORDER {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_WINDOW_NO_BORDER", resourceCulture);
            }
        }
        
        /// <summary>
        /// The property name replaces the dashes of its key with underscores, because '-' is not
        /// allowed in a C# identifier. A text search for the key as written in the resource table
        /// will not find this property name. When copying a key from the table, keep the dashes in
        /// the string literal, not the underscores used in the name.
        /// </summary>
        internal static string LOC_ID_PROMETHEUS______________________________________ {
            get {
                // This literal is what must match the resource entry exactly, including every dash
                // and the trailing underscores. It cannot be rebuilt from the property name, since
                // the name has lost the dashes.
                return ResourceManager.GetString("LOC_ID_PROMETHEUS_-----------------------------------__", resourceCulture);
            }
        }
        
        /// <summary>
        /// The CHOOSE__ family has five entries: the bare CHOOSE__ key followed by CHOOSE__1
        /// through CHOOSE__4. A caller that picks among them by number must handle the bare key on
        /// its own, because it has no digit.
        /// </summary>
        internal static string LOC_ID_PROMETHEUS_CHOOSE__ {
            get {
                return ResourceManager.GetString("LOC_ID_PROMETHEUS_CHOOSE__", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMETHEUS_CHOOSE__1 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMETHEUS_CHOOSE__1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMETHEUS_CHOOSE__2 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMETHEUS_CHOOSE__2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMETHEUS_CHOOSE__3 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMETHEUS_CHOOSE__3", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMETHEUS_CHOOSE__4 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMETHEUS_CHOOSE__4", resourceCulture);
            }
        }
        
        /// <summary>
        /// The two trailing underscores belong to the key itself, and both the property name and
        /// the literal keep them. Trimming them from the literal would look up a different entry.
        /// </summary>
        internal static string LOC_ID_PROMETHEUS_FINAL_TALK__ {
            get {
                return ResourceManager.GetString("LOC_ID_PROMETHEUS_FINAL_TALK__", resourceCulture);
            }
        }
        
        /// <summary>
        /// The PROMNOTE keys are grouped by the W-prefixed segment, and each group has a CLUE run
        /// and a NOTE run. W01 and W02 have four clues and eight notes each. W03, W04 and W99 have
        /// four of each. W05 has five of each. Because group sizes differ, code that walks a group
        /// must use that group's own counts.
        /// </summary>
        internal static string LOC_ID_PROMNOTE_W01_CLUE_1 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W01_CLUE_1", resourceCulture);
            }
        }

        /// <summary>
        /// Within a run, the suffix counts up from 1 with no gaps. For example, W01_CLUE_1 through
        /// W01_CLUE_4 are four consecutive properties.
        /// </summary>
        internal static string LOC_ID_PROMNOTE_W01_CLUE_2 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W01_CLUE_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W01_CLUE_3 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W01_CLUE_3", resourceCulture);
            }
        }

        internal static string LOC_ID_PROMNOTE_W01_CLUE_4 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W01_CLUE_4", resourceCulture);
            }
        }
        
        /// <summary>
        /// In this listing, a group's NOTE run comes after its CLUE run. W01_NOTE_1 starts a run of
        /// eight that ends at W01_NOTE_8.
        /// </summary>
        internal static string LOC_ID_PROMNOTE_W01_NOTE_1 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W01_NOTE_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W01_NOTE_2 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W01_NOTE_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W01_NOTE_3 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W01_NOTE_3", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W01_NOTE_4 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W01_NOTE_4", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W01_NOTE_5 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W01_NOTE_5", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W01_NOTE_6 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W01_NOTE_6", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W01_NOTE_7 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W01_NOTE_7", resourceCulture);
            }
        }
        
        /// <summary>
        /// W01_NOTE_8 is the last W01 entry. The W02 group that follows has the same shape: four
        /// clues, then eight notes.
        /// </summary>
        internal static string LOC_ID_PROMNOTE_W01_NOTE_8 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W01_NOTE_8", resourceCulture);
            }
        }
        
        /// <summary>
        /// W02_CLUE_1 starts the second group. Its lookups differ from W01 only in the group
        /// segment of the key, so mistyping W01 as W02 in a literal compiles and returns the other
        /// group's text.
        /// </summary>
        internal static string LOC_ID_PROMNOTE_W02_CLUE_1 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W02_CLUE_1", resourceCulture);
            }
        }

        internal static string LOC_ID_PROMNOTE_W02_CLUE_2 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W02_CLUE_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W02_CLUE_3 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W02_CLUE_3", resourceCulture);
            }
        }

        internal static string LOC_ID_PROMNOTE_W02_CLUE_4 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W02_CLUE_4", resourceCulture);
            }
        }
        
        /// <summary>
        /// The W02 note run goes from NOTE_1 to NOTE_8, the same length as the W01 run.
        /// </summary>
        internal static string LOC_ID_PROMNOTE_W02_NOTE_1 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W02_NOTE_1", resourceCulture);
            }
        }

        internal static string LOC_ID_PROMNOTE_W02_NOTE_2 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W02_NOTE_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W02_NOTE_3 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W02_NOTE_3", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W02_NOTE_4 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W02_NOTE_4", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W02_NOTE_5 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W02_NOTE_5", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W02_NOTE_6 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W02_NOTE_6", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W02_NOTE_7 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W02_NOTE_7", resourceCulture);
            }
        }
        
        /// <summary>
        /// W02_NOTE_8 closes the second group. From here on, groups have shorter note runs.
        /// </summary>
        internal static string LOC_ID_PROMNOTE_W02_NOTE_8 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W02_NOTE_8", resourceCulture);
            }
        }
        
        /// <summary>
        /// W03 has four clues like the earlier groups.
        /// </summary>
        internal static string LOC_ID_PROMNOTE_W03_CLUE_1 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W03_CLUE_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W03_CLUE_2 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W03_CLUE_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W03_CLUE_3 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W03_CLUE_3", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W03_CLUE_4 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W03_CLUE_4", resourceCulture);
            }
        }
        
        /// <summary>
        /// The W03 note run stops at NOTE_4, half the length of the W01 and W02 runs. A loop that
        /// reuses an eight-note count would ask for W03_NOTE_5 through W03_NOTE_8, which no
        /// property here provides.
        /// </summary>
        internal static string LOC_ID_PROMNOTE_W03_NOTE_1 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W03_NOTE_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W03_NOTE_2 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W03_NOTE_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W03_NOTE_3 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W03_NOTE_3", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W03_NOTE_4 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W03_NOTE_4", resourceCulture);
            }
        }
        
        /// <summary>
        /// W04 has the same shape as W03: four clues followed by four notes.
        /// </summary>
        internal static string LOC_ID_PROMNOTE_W04_CLUE_1 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W04_CLUE_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W04_CLUE_2 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W04_CLUE_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W04_CLUE_3 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W04_CLUE_3", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W04_CLUE_4 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W04_CLUE_4", resourceCulture);
            }
        }
        
        /// <summary>
        /// W04_NOTE_1 through W04_NOTE_4 make up the W04 note run.
        /// </summary>
        internal static string LOC_ID_PROMNOTE_W04_NOTE_1 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W04_NOTE_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W04_NOTE_2 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W04_NOTE_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W04_NOTE_3 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W04_NOTE_3", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W04_NOTE_4 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W04_NOTE_4", resourceCulture);
            }
        }
        
        /// <summary>
        /// W05 is the largest group after the first two, with five clues and five notes.
        /// </summary>
        internal static string LOC_ID_PROMNOTE_W05_CLUE_1 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W05_CLUE_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W05_CLUE_2 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W05_CLUE_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W05_CLUE_3 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W05_CLUE_3", resourceCulture);
            }
        }

        internal static string LOC_ID_PROMNOTE_W05_CLUE_4 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W05_CLUE_4", resourceCulture);
            }
        }
        
        /// <summary>
        /// CLUE_5 appears only in the W05 group. No other group in this listing has a fifth clue.
        /// </summary>
        internal static string LOC_ID_PROMNOTE_W05_CLUE_5 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W05_CLUE_5", resourceCulture);
            }
        }
        
        /// <summary>
        /// W05's notes run from NOTE_1 to NOTE_5, matching its five clues one for one in count.
        /// </summary>
        internal static string LOC_ID_PROMNOTE_W05_NOTE_1 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W05_NOTE_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W05_NOTE_2 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W05_NOTE_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W05_NOTE_3 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W05_NOTE_3", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W05_NOTE_4 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W05_NOTE_4", resourceCulture);
            }
        }
        
        /// <summary>
        /// NOTE_5 is the last W05 entry, and no other group has a fifth note together with a fifth
        /// clue.
        /// </summary>
        internal static string LOC_ID_PROMNOTE_W05_NOTE_5 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W05_NOTE_5", resourceCulture);
            }
        }
        
        /// <summary>
        /// The group after W05 in this listing is W99, so the group numbers are not consecutive.
        /// Code that steps from one group number to the next cannot reach W99 by adding one to 5.
        /// </summary>
        internal static string LOC_ID_PROMNOTE_W99_CLUE_1 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W99_CLUE_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W99_CLUE_2 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W99_CLUE_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W99_CLUE_3 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W99_CLUE_3", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W99_CLUE_4 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W99_CLUE_4", resourceCulture);
            }
        }
        
        /// <summary>
        /// W99 has the same four-clue, four-note shape as W03 and W04.
        /// </summary>
        internal static string LOC_ID_PROMNOTE_W99_NOTE_1 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W99_NOTE_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W99_NOTE_2 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W99_NOTE_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W99_NOTE_3 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W99_NOTE_3", resourceCulture);
            }
        }
        
        internal static string LOC_ID_PROMNOTE_W99_NOTE_4 {
            get {
                return ResourceManager.GetString("LOC_ID_PROMNOTE_W99_NOTE_4", resourceCulture);
            }
        }
        
        /// <summary>
        /// The READYSCREEN keys start here and run through WAITING_ONLINE. Each is independent, and
        /// none of them is built from another.
        /// </summary>
        internal static string LOC_ID_READYSCREEN_CHARACTERTEXT {
            get {
                return ResourceManager.GetString("LOC_ID_READYSCREEN_CHARACTERTEXT", resourceCulture);
            }
        }
        
        internal static string LOC_ID_READYSCREEN_CHOOSESQUAD_1 {
            get {
                return ResourceManager.GetString("LOC_ID_READYSCREEN_CHOOSESQUAD_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// CONFIRM_ONLINE_CLIENT, CONFIRM_ONLINE_MASTER and CONFIRM_SINGLE are three separate
        /// entries. A caller chooses among them, and a wording change in one translation does not
        /// carry over to the other two.
        /// </summary>
        internal static string LOC_ID_READYSCREEN_CONFIRM_ONLINE_CLIENT {
            get {
                return ResourceManager.GetString("LOC_ID_READYSCREEN_CONFIRM_ONLINE_CLIENT", resourceCulture);
            }
        }
        
        internal static string LOC_ID_READYSCREEN_CONFIRM_ONLINE_MASTER {
            get {
                return ResourceManager.GetString("LOC_ID_READYSCREEN_CONFIRM_ONLINE_MASTER", resourceCulture);
            }
        }
        
        internal static string LOC_ID_READYSCREEN_CONFIRM_SINGLE {
            get {
                return ResourceManager.GetString("LOC_ID_READYSCREEN_CONFIRM_SINGLE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_READYSCREEN_DELETE_PROFILE {
            get {
                return ResourceManager.GetString("LOC_ID_READYSCREEN_DELETE_PROFILE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_READYSCREEN_DIFFICULTY {
            get {
                return ResourceManager.GetString("LOC_ID_READYSCREEN_DIFFICULTY", resourceCulture);
            }
        }
        
        /// <summary>
        /// FURY_INJURED and FURY_REVIVE share a prefix but are looked up separately. Either one can
        /// be missing from a culture's table without affecting the other.
        /// </summary>
        internal static string LOC_ID_READYSCREEN_FURY_INJURED {
            get {
                return ResourceManager.GetString("LOC_ID_READYSCREEN_FURY_INJURED", resourceCulture);
            }
        }
        
        internal static string LOC_ID_READYSCREEN_FURY_REVIVE {
            get {
                return ResourceManager.GetString("LOC_ID_READYSCREEN_FURY_REVIVE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_READYSCREEN_INJURED_POPUP {
            get {
                return ResourceManager.GetString("LOC_ID_READYSCREEN_INJURED_POPUP", resourceCulture);
            }
        }
        
        internal static string LOC_ID_READYSCREEN_ONLINE_PLAYER_JOINED {
            get {
                return ResourceManager.GetString("LOC_ID_READYSCREEN_ONLINE_PLAYER_JOINED", resourceCulture);
            }
        }
        
        internal static string LOC_ID_READYSCREEN_ONLINE_UPGRADE {
            get {
                return ResourceManager.GetString("LOC_ID_READYSCREEN_ONLINE_UPGRADE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_READYSCREEN_PERKTEXT {
            get {
                return ResourceManager.GetString("LOC_ID_READYSCREEN_PERKTEXT", resourceCulture);
            }
        }
        
        internal static string LOC_ID_READYSCREEN_PICK_TEAMMATE {
            get {
                return ResourceManager.GetString("LOC_ID_READYSCREEN_PICK_TEAMMATE", resourceCulture);
            }
        }
        
        /// <summary>
        /// READY_EXCITE and READYTEXT differ only in where the underscore falls. Using one in place
        /// of the other still compiles and just shows the other text.
        /// </summary>
        internal static string LOC_ID_READYSCREEN_READY_EXCITE {
            get {
                return ResourceManager.GetString("LOC_ID_READYSCREEN_READY_EXCITE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_READYSCREEN_READYTEXT {
            get {
                return ResourceManager.GetString("LOC_ID_READYSCREEN_READYTEXT", resourceCulture);
            }
        }
        
        internal static string LOC_ID_READYSCREEN_SKILLTEXT {
            get {
                return ResourceManager.GetString("LOC_ID_READYSCREEN_SKILLTEXT", resourceCulture);
            }
        }
        
        internal static string LOC_ID_READYSCREEN_SQUAD_LOADOUT {
            get {
                return ResourceManager.GetString("LOC_ID_READYSCREEN_SQUAD_LOADOUT", resourceCulture);
            }
        }
        
        internal static string LOC_ID_READYSCREEN_WAITING_ONLINE {
            get {
                return ResourceManager.GetString("LOC_ID_READYSCREEN_WAITING_ONLINE", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each RICH_PRESENCE property returns the stored text as is. Any values that need to be
        /// inserted into it are left to the code that reads it, since nothing here applies format
        /// arguments.
        /// </summary>
        internal static string LOC_ID_RICH_PRESENCE_CAMP_DESCRIPTION {
            get {
                return ResourceManager.GetString("LOC_ID_RICH_PRESENCE_CAMP_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string LOC_ID_RICH_PRESENCE_LEVEL_DESCRIPTION {
            get {
                return ResourceManager.GetString("LOC_ID_RICH_PRESENCE_LEVEL_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string LOC_ID_RICH_PRESENCE_MAP_DESCRIPTION {
            get {
                return ResourceManager.GetString("LOC_ID_RICH_PRESENCE_MAP_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string LOC_ID_RICH_PRESENCE_PARTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("LOC_ID_RICH_PRESENCE_PARTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Five SECRET_JOURNAL keys share this shape and differ only in the digit after JOURNAL_.
        /// In each, the dashed tail of the key becomes underscores in the property name, so the
        /// five property names also differ only in that digit.
        /// </summary>
        internal static string LOC_ID_SECRET_JOURNAL_1__________________________________________ {
            get {
                // As with the PROMETHEUS entry above, the dashes and the closing double underscore
                // in this literal must stay as they are in the resource table for the lookup to
                // find it.
                return ResourceManager.GetString("LOC_ID_SECRET_JOURNAL_1_---------------------------------------__", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SECRET_JOURNAL_2__________________________________________ {
            get {
                return ResourceManager.GetString("LOC_ID_SECRET_JOURNAL_2_---------------------------------------__", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SECRET_JOURNAL_3__________________________________________ {
            get {
                return ResourceManager.GetString("LOC_ID_SECRET_JOURNAL_3_---------------------------------------__", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SECRET_JOURNAL_4__________________________________________ {
            get {
                return ResourceManager.GetString("LOC_ID_SECRET_JOURNAL_4_---------------------------------------__", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SECRET_JOURNAL_5__________________________________________ {
            get {
                return ResourceManager.GetString("LOC_ID_SECRET_JOURNAL_5_---------------------------------------__", resourceCulture);
            }
        }
        
        /// <summary>
        /// The SELECTPROFILE keys follow. EMPTYSLOT and SELECTPROFILE are separate entries, so the
        /// placeholder text for an unused slot is translated on its own.
        /// </summary>
        internal static string LOC_ID_SELECTPROFILE_EMPTYSLOT {
            get {
                return ResourceManager.GetString("LOC_ID_SELECTPROFILE_EMPTYSLOT", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SELECTPROFILE_SELECTPROFILE {
            get {
                return ResourceManager.GetString("LOC_ID_SELECTPROFILE_SELECTPROFILE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SELECTPROFILE_STORY {
            get {
                return ResourceManager.GetString("LOC_ID_SELECTPROFILE_STORY", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SELECTPROFILE_TOTALGOLD {
            get {
                return ResourceManager.GetString("LOC_ID_SELECTPROFILE_TOTALGOLD", resourceCulture);
            }
        }
        
        /// <summary>
        /// SEQUENCE_FIXERS__ also ends in two underscores that are part of the key. The literal
        /// must keep them.
        /// </summary>
        internal static string LOC_ID_SEQUENCE_FIXERS__ {
            get {
                return ResourceManager.GetString("LOC_ID_SEQUENCE_FIXERS__", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the only BACHELOR key here, and its suffix is 3. The suffix therefore does not
        /// count positions within this listing.
        /// </summary>
        internal static string LOC_ID_SIGN_BACHELOR_3 {
            get {
                return ResourceManager.GetString("LOC_ID_SIGN_BACHELOR_3", resourceCulture);
            }
        }
        
        /// <summary>
        /// SIGN_CAMP_CLUE_1 through SIGN_CAMP_CLUE_4 form a gap-free run of four, like the PROMNOTE
        /// clue runs.
        /// </summary>
        internal static string LOC_ID_SIGN_CAMP_CLUE_1 {
            get {
                return ResourceManager.GetString("LOC_ID_SIGN_CAMP_CLUE_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SIGN_CAMP_CLUE_2 {
            get {
                return ResourceManager.GetString("LOC_ID_SIGN_CAMP_CLUE_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SIGN_CAMP_CLUE_3 {
            get {
                return ResourceManager.GetString("LOC_ID_SIGN_CAMP_CLUE_3", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SIGN_CAMP_CLUE_4 {
            get {
                return ResourceManager.GetString("LOC_ID_SIGN_CAMP_CLUE_4", resourceCulture);
            }
        }
        
        /// <summary>
        /// SIGN_CHALLENGE_1 is followed by four direction variants, EAST, NORTH, SOUTH and WEST,
        /// each with suffix _1. The plain key and the directional keys are separate entries.
        /// </summary>
        internal static string LOC_ID_SIGN_CHALLENGE_1 {
            get {
                return ResourceManager.GetString("LOC_ID_SIGN_CHALLENGE_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SIGN_CHALLENGE_EAST_1 {
            get {
                return ResourceManager.GetString("LOC_ID_SIGN_CHALLENGE_EAST_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SIGN_CHALLENGE_NORTH_1 {
            get {
                return ResourceManager.GetString("LOC_ID_SIGN_CHALLENGE_NORTH_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SIGN_CHALLENGE_SOUTH_1 {
            get {
                return ResourceManager.GetString("LOC_ID_SIGN_CHALLENGE_SOUTH_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SIGN_CHALLENGE_WEST_1 {
            get {
                return ResourceManager.GetString("LOC_ID_SIGN_CHALLENGE_WEST_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMPUTER_SUCCESS_1 and COMPUTER_SUCCESS2_1 differ in where the digit sits. The second
        /// puts a 2 before the underscore instead of changing the trailing suffix, so they are not
        /// two entries of one numbered run.
        /// </summary>
        internal static string LOC_ID_SIGN_COMPUTER_SUCCESS_1 {
            get {
                return ResourceManager.GetString("LOC_ID_SIGN_COMPUTER_SUCCESS_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SIGN_COMPUTER_SUCCESS2_1 {
            get {
                return ResourceManager.GetString("LOC_ID_SIGN_COMPUTER_SUCCESS2_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// DESERT_1 and DESERT_2, and below them NO_FURTHER_1 and NO_FURTHER_2, are two-entry runs
        /// numbered from 1.
        /// </summary>
        internal static string LOC_ID_SIGN_DESERT_1 {
            get {
                return ResourceManager.GetString("LOC_ID_SIGN_DESERT_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SIGN_DESERT_2 {
            get {
                return ResourceManager.GetString("LOC_ID_SIGN_DESERT_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SIGN_LANDMINES_1 {
            get {
                return ResourceManager.GetString("LOC_ID_SIGN_LANDMINES_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SIGN_NO_FURTHER_1 {
            get {
                return ResourceManager.GetString("LOC_ID_SIGN_NO_FURTHER_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SIGN_NO_FURTHER_2 {
            get {
                return ResourceManager.GetString("LOC_ID_SIGN_NO_FURTHER_2", resourceCulture);
            }
        }
        
        /// <summary>
        /// The SIGN_W02 keys hold one MOON entry and a PUZZLE run. PUZZLE_1 to PUZZLE_6 are six
        /// consecutive properties.
        /// </summary>
        internal static string LOC_ID_SIGN_W02_SIGN_MOON_1 {
            get {
                return ResourceManager.GetString("LOC_ID_SIGN_W02_SIGN_MOON_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SIGN_W02_SIGN_PUZZLE_1 {
            get {
                return ResourceManager.GetString("LOC_ID_SIGN_W02_SIGN_PUZZLE_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SIGN_W02_SIGN_PUZZLE_2 {
            get {
                return ResourceManager.GetString("LOC_ID_SIGN_W02_SIGN_PUZZLE_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SIGN_W02_SIGN_PUZZLE_3 {
            get {
                return ResourceManager.GetString("LOC_ID_SIGN_W02_SIGN_PUZZLE_3", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SIGN_W02_SIGN_PUZZLE_4 {
            get {
                return ResourceManager.GetString("LOC_ID_SIGN_W02_SIGN_PUZZLE_4", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SIGN_W02_SIGN_PUZZLE_5 {
            get {
                return ResourceManager.GetString("LOC_ID_SIGN_W02_SIGN_PUZZLE_5", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SIGN_W02_SIGN_PUZZLE_6 {
            get {
                return ResourceManager.GetString("LOC_ID_SIGN_W02_SIGN_PUZZLE_6", resourceCulture);
            }
        }
        
        /// <summary>
        /// SKILLDESCRIPTION keys use mixed case, for example Arcade_All and ATK_Eng. A
        /// System.Resources lookup matches case exactly unless IgnoreCase is set, so the casing in
        /// each literal must match the resource entry.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_Arcade_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Arcade_All", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ATK entries come in four variants, Eng, Fight, Snp and Tank, each a separate key.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_ATK_Eng {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_ATK_Eng", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_ATK_Fight {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_ATK_Fight", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_ATK_Snp {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_ATK_Snp", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_ATK_Tank {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_ATK_Tank", resourceCulture);
            }
        }
        
        /// <summary>
        /// Base_Skills_All, Beastiary_All, Cat_All, Cooldown_All, Crawl_Speed_All and Crystal_All
        /// each end in _All. Each is still its own entry, and the shared suffix does not link their
        /// lookups.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_Base_Skills_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Base_Skills_All", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Beastiary_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Beastiary_All", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Cat_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Cat_All", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Cooldown_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Cooldown_All", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Crawl_Speed_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Crawl_Speed_All", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Crystal_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Crystal_All", resourceCulture);
            }
        }
        
        /// <summary>
        /// CrystalShard keys use a zero-padded two-digit suffix such as _01 instead of the single
        /// digits used elsewhere. The literal must keep the leading zero, or the lookup will miss.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_CrystalShard_W01_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_CrystalShard_W01_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_CrystalShard_W01_02 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_CrystalShard_W01_02", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_CrystalShard_W02_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_CrystalShard_W02_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_CrystalShard_W02_02 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_CrystalShard_W02_02", resourceCulture);
            }
        }
        
        /// <summary>
        /// W01, W02 and W03 each have an _01 and an _02 CrystalShard entry.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_CrystalShard_W03_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_CrystalShard_W03_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_CrystalShard_W03_02 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_CrystalShard_W03_02", resourceCulture);
            }
        }
        
        /// <summary>
        /// CrystalShard_W04_01 is the last property, and W04 has only its _01 entry here. It also
        /// ends the class body, so the warning 1591 restore after the namespace comes right after
        /// it.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_CrystalShard_W04_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_CrystalShard_W04_01", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
