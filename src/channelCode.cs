/*
 * Holds a static channel code string that callers read without creating an instance.
 */
using UnityEngine;

public class channelCode
{
    public channelCode()
    {
    }

    public static string channel = "340";
}
