/*
 * Sets the confetti particles' gravity from KuroGame.GridSize when the object wakes, with larger
 * grids getting weaker gravity, from 20 at size 2 down to 10 at size 7; other sizes keep the
 * gravity set on the component.
 */
using UnityEngine;
using UnityEngine.UI;

public class KuroCelebrationParticlesConfite : MonoBehaviour {

    void Awake()
    {
        if (KuroGame.GridSize == 2)
        {
            // MainModule is a struct, but setting its properties still writes through to this
            // ParticleSystem, so no reassignment is needed.
            ParticleSystem.MainModule main = GetComponent<ParticleSystem>().main;
            main.gravityModifier = 20;
        }
        if (KuroGame.GridSize == 3)
        {
            ParticleSystem.MainModule main = GetComponent<ParticleSystem>().main;
            main.gravityModifier = 16;
        }
        if (KuroGame.GridSize == 4)
        {
            ParticleSystem.MainModule main = GetComponent<ParticleSystem>().main;
            main.gravityModifier = 15;
        }
        // The equality tests never overlap, so at most one branch runs.
        if (KuroGame.GridSize == 5)
        {
            ParticleSystem.MainModule main = GetComponent<ParticleSystem>().main;
            main.gravityModifier = 13;
        }
        else if (KuroGame.GridSize == 6)
        {
            ParticleSystem.MainModule main = GetComponent<ParticleSystem>().main;
            main.gravityModifier = 12;
        }
        else if (KuroGame.GridSize == 7)
        {
            ParticleSystem.MainModule main = GetComponent<ParticleSystem>().main;
            main.gravityModifier = 10;
        }

    }

}
