/*
 * An InfoPanel3D variant that adds no behavior of its own.
 */
using UnityEngine;

public class MultiInfo2dPanel : InfoPanel3D {

}
