using System;
using UnityEngine;

/// <summary>
/// The enemy's patrol. CodeActivation switches it off when the player comes near.
/// </summary>
[Serializable]
public class PatrolBehavior : MonoBehaviour
{
}
