/*
 * Character stats: current and maximum health, attack, defence and a name.
 */
using UnityEngine;

public class StatusC : MonoBehaviour {

	public int health;
	public int maxHealth;
	public int atk;
	public int def;
	public string characterName;
}
