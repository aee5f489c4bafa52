// Stand-in for FMOD Studio's Bank (fmod_studio.cs): a loaded bank file, until it is unloaded.
using System.Collections.Generic;

namespace FMOD.Studio
{
    public class Bank
    {
        private List<Bank> m_loadedBankList;

        internal Bank(List<Bank> loadedBankList)
        {
            m_loadedBankList = loadedBankList;
        }

        public RESULT loadSampleData()
        {
            return m_loadedBankList.Contains(this) ? RESULT.OK : RESULT.ERR_INVALID_HANDLE;
        }

        public RESULT unload()
        {
            return m_loadedBankList.Remove(this) ? RESULT.OK : RESULT.ERR_INVALID_HANDLE;
        }
    }
}
