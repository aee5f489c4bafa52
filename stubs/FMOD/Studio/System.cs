// Stand-in for FMOD Studio's System (fmod_studio.cs), the FMOD Studio API as FMODManager drives it. Nothing is
// heard: a bank is any file that exists (its contents are not read, so while a bank is loaded every "event:/" or
// "snapshot:/" path resolves), and update() moves the instances through their playback states.
using System.Collections.Generic;
using System.IO;

namespace FMOD.Studio
{
    public class System
    {
        private bool m_initialized;
        private List<Bank> m_bankList = new List<Bank>();
        private List<EventInstance> m_instanceList = new List<EventInstance>();

        public static RESULT create(out System system)
        {
            system = new System();
            return RESULT.OK;
        }

        public RESULT initialize(int maxChannels, INITFLAGS studioFlags)
        {
            m_initialized = true;
            return RESULT.OK;
        }

        public RESULT update()
        {
            if (!m_initialized)
                return RESULT.ERR_STUDIO_UNINITIALIZED;

            m_instanceList.RemoveAll(instance => !instance.Update());
            return RESULT.OK;
        }

        public RESULT loadBankFile(string fileName, LOAD_BANK_FLAGS flags, out Bank bank)
        {
            bank = null;
            if (!m_initialized)
                return RESULT.ERR_STUDIO_UNINITIALIZED;
            if (!File.Exists(fileName))
                return RESULT.ERR_FILE_NOTFOUND;

            bank = new Bank(m_bankList);
            m_bankList.Add(bank);
            return RESULT.OK;
        }

        public RESULT getEvent(string path, out EventDescription description)
        {
            description = null;
            if (!m_initialized)
                return RESULT.ERR_STUDIO_UNINITIALIZED;
            if (path == null || m_bankList.Count == 0 || !(path.StartsWith("event:/") || path.StartsWith("snapshot:/")))
                return RESULT.ERR_EVENT_NOTFOUND;

            description = new EventDescription(m_instanceList);
            return RESULT.OK;
        }
    }
}
