/*
 * Declares MPopup as an MScene subclass with no members of its own.
 */
using UnityEngine;

public class MPopup : MScene {

}
