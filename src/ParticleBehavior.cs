/*
 * Sets the particle system's start color to the current perfect material color in Awake, through
 * the main module.
 */
using UnityEngine;

public class ParticleBehavior : MonoBehaviour
{
    [SerializeField] private ParticleSystem _particleSystem;

    private void Awake()
    {
        GetColor();
    }

    private void GetColor()
    {
        var gameplayControl = FindObjectOfType<GameplayControl>();

        var main = _particleSystem.main;
        main.startColor = gameplayControl.GetCurrentPerfectMaterial().color;
    }
}
