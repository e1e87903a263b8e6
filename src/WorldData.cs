using System.Collections.Generic;

public class WorldData
{
    // Stage number (one-based, as text) to its mission type, from the stage table.
    public Dictionary<string, MissionType> m_DicMissionType = new Dictionary<string, MissionType>();
}
