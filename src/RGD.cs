/*
 * Serializable save records: a base holding a kind tag, block records that copy index, item and
 * color from a block, and subtypes that add turbine state, a brick drying timer or a sign's text.
 * Each constructor reads the live object once, so a record is a snapshot taken at creation.
 */
using System;

public enum RGDType
{
    Block,
    Block_TicTacToe,
    Block_WindTurbine,
    Block_Brick,
    Block_Firework
}

/// <summary>
/// Saved game data of one object.
/// </summary>
[Serializable]
public class RGD
{
    public RGDType type;

    public RGD(RGDType type)
    {
        this.type = type;
    }
}

[Serializable]
public class RGD_Block : RGD
{
    public uint objectIndex;
    public int itemIndex;
    public int colorIndex;

    public RGD_Block(RGDType type, Block block) : base(type)
    {
        objectIndex = block.ObjectIndex;
        // -1 marks a block with no buildable item; the color below uses -1 the same way.
        itemIndex = block.buildableItem == null ? -1 : block.buildableItem.UniqueIndex;
        colorIndex = block.currentColorA == null ? -1 : (int)block.currentColorA.uniqueColorIndex;
    }
}

[Serializable]
public class RGD_Block_TicTacToe : RGD_Block
{
    /// <summary>
    /// Not filled by the constructor, so both stay null until assigned.
    /// </summary>
    public bool[] meshType;
    public bool[] enabled;

    public RGD_Block_TicTacToe(RGDType type, Block block) : base(type, block)
    {
    }
}

[Serializable]
public class RGD_Block_WindTurbine : RGD_Block
{
    public bool turbineOn;

    public RGD_Block_WindTurbine(RGDType type, Block block, WindTurbine turbine) : base(type, block)
    {
        turbineOn = turbine.turbineOn;
    }
}

[Serializable]
public class RGD_Brick : RGD_Block
{
    public float timer;

    public RGD_Brick(RGDType type, Brick_Wet brick) : base(type, brick)
    {
        timer = brick.Timer;
    }
}

[Serializable]
public class RGD_Block_Firework : RGD_Block
{
    public RGD_Block_Firework(RGDType type, Block block) : base(type, block)
    {
    }
}

[Serializable]
public class RGD_TextWriterObject : RGD
{
    public string text;
    public uint connectedObjectIndex;

    public RGD_TextWriterObject(RGDType type, TextWriterObject sign) : base(type)
    {
        text = sign.GetText();
        // The sign's own ObjectIndex is stored as the connected object.
        connectedObjectIndex = sign.ObjectIndex;
    }
}
