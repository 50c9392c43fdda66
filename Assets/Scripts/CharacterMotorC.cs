/*
 * An empty component whose inherited enabled flag the control tests read.
 */
using UnityEngine;

public class CharacterMotorC : MonoBehaviour {

}
