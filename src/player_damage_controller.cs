/*
 * Holds total_health, a public float that starts at 100.
 */
using UnityEngine;

public class player_damage_controller : MonoBehaviour
{
    public float total_health = 100;
}
