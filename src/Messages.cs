/// <summary>
/// Message type tags carried by network messages and switched on by receivers, plus the send target
/// and the single channel packets travel on.
/// </summary>
public enum Messages
{
    Ping,
    Pong,
    Container_SpawnObject,
    Container_DestroyObject,
    Brick_Complete,
    Brick_Pickup,
    Wardrobe_Open,
    Wardrobe_Close,
    FireworkBlock_LightFuse,
    TradingPost_Purchase,
    TradingPost_Reputation,
    Dialogue,
    OlofThrowMeat,
    WeatherManager_SetWeather,
    BlockCreator_RemoveBlock,
    FireworkHand_Launch,
    Sign_Create,
    TicTacToe_Interact
}

public enum Target
{
    Other
}

public enum NetworkChannel
{
    Channel_Game
}
