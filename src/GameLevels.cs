using System;

/// <summary>
/// One level type's missions, indexed by level number.
/// </summary>
[Serializable]
public class GameLevels
{
    public Missions[] MissionIndex;
}
