// Stand-in for FMOD Studio's EventDescription (fmod_studio.cs): makes instances of an event, which the system updates.
using System.Collections.Generic;

namespace FMOD.Studio
{
    public class EventDescription
    {
        private List<EventInstance> m_systemInstanceList;

        internal EventDescription(List<EventInstance> systemInstanceList)
        {
            m_systemInstanceList = systemInstanceList;
        }

        public RESULT createInstance(out EventInstance instance)
        {
            instance = new EventInstance();
            m_systemInstanceList.Add(instance);
            return RESULT.OK;
        }
    }
}
