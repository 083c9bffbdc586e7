/*
 * Three-way turn direction: None, Left or Right.
 */
using UnityEngine;

public enum TurnDir {
    None, Left, Right
}
