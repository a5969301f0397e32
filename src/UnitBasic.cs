/*
 * A MonoBehaviour that holds only a UI panel reference, which is assigned from outside.
 */
using UnityEngine;

public class UnitBasic : MonoBehaviour {
	public UIPanel basicPanel;
}
