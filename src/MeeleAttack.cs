/*
 * Declares MeeleAttack as an Attack subclass with no members of its own.
 */
using UnityEngine;

public class MeeleAttack : Attack
{
}
