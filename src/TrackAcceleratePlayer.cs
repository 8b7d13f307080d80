using UnityEngine;

/// <summary>
/// The accelerating variant of TrackPlayer; spores and needles switch it off or strip it when pooled.
/// </summary>
public class TrackAcceleratePlayer : MonoBehaviour
{
}
