/*
 * Subclass of PEGameMenu that adds no members of its own.
 */
using UnityEngine;
public class PEGameTheme : PEGameMenu {	
}
