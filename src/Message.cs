/*
 * Every message class shown derives from this one; it carries the Messages type.
 */
using System;

[Serializable]
public class Message
{
    public Messages Type;

    public Message(Messages type)
    {
        Type = type;
    }
}
