/*
 * Tracks health; Reset refills it to maxHealth, 100 unless set.
 */
using UnityEngine;

public class CarHealth : MonoBehaviour
{
    public float maxHealth = 100f;
    public float health;

    public void Reset()
    {
        health = maxHealth;
    }
}
