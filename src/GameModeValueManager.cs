using System;

[Serializable]
public class PlayerSpecificVariables
{
    public bool unlimitedResources;
}

[Serializable]
public class GameModeValue
{
    public PlayerSpecificVariables playerSpecificVariables = new PlayerSpecificVariables();
}

public static class GameModeValueManager
{
    /// <summary>
    /// The values of the game mode the world was made with.
    /// </summary>
    public static GameModeValue CurrentGameModeValue = new GameModeValue();

    public static GameModeValue GetCurrentGameModeValue()
    {
        return CurrentGameModeValue;
    }
}
