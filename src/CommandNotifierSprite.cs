using UnityEngine;
using PAC.Input;

/// <summary>
/// Pairs a command with its notifier sprite names; several may sit on one object.
/// </summary>
public class CommandNotifierSprite : MonoBehaviour
{
    public CommandType Command;
    public string NormalSpriteName; //set in the inspector
    public string DoubleSpriteName; //set in the inspector
}
