using UnityEngine;

// Marks a basic environment piece: fc_stage's stage preview puts its effect where one of these comes and goes.
[System.Serializable]
public class fc_env_basic : MonoBehaviour {
}
