/*
 * A Unity component that stores a Unit field and a long damage value, with no behaviour of its
 * own.
 */
using UnityEngine;

public class SetAttacker : MonoBehaviour {
    public Unit attacker;
    public long damage;
}
