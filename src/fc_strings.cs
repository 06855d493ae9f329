/*
 * Holds two public string fields and has no logic.
 */
using System;

[Serializable]
public class fc_strings : UnityEngine.MonoBehaviour
{
    public string DefendYourFort;

    public string AnEnemyApproaches;
}
