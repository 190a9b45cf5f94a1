/*
 * Draws each custom inspector into Host.Drawn and compares the lines, then draws it again after a
 * change and checks the result. Each test makes its editor once and reuses it, and clears Drawn
 * between passes so that an index given to Host.Type counts from the start of the next pass.
 */
using System.Collections.Generic;
using UnityEditor;
using UnityEngine;
using Xunit;

public class EditorsTests : SceneTest {

	[Fact]
	public void ControlsInspectorDrawsEachBindingAndResizesItsKeys() {
		ControlsManager manager = Host.Make<ControlsManager>( "Controls", _m => _m.controls = new List<ControlsManager.Control> {
			new ControlsManager.Control { player = 1, keys = new[] { KeyCode.A, KeyCode.D } },
			new ControlsManager.Control { player = 2, keys = new[] { KeyCode.LeftArrow } },
		} );
		Editor editor = Editor.CreateEditor( manager );
		editor.OnInspectorGUI();
		// Each binding is (keys + 1) rows of 18 plus a spacing of 2 tall.
		Assert.Equal( new[] {
			"Label Controls at (0, 0, 300, 18)",
			"Field player = 1 at (0, 18, 50, 18)",
			"IntField Keys = 2 at (52, 18, 248, 18)",
			"Field keys[0] = A at (52, 36, 248, 18)",
			"Field keys[1] = D at (52, 54, 248, 18)",
			"Field player = 2 at (0, 74, 50, 18)",
			"IntField Keys = 1 at (52, 74, 248, 18)",
			"Field keys[0] = LeftArrow at (52, 92, 248, 18)",
		}, Host.Drawn );

		Host.Drawn.Clear();
		// Entry 6 of the pass, counting the header label as 0, is player 2's "IntField Keys = 1".
		// That field returns 3, so player 2's key array grows from 1 to 3, and the two new entries
		// are KeyCode.None.
		Host.Type( 6, 3 );
		editor.OnInspectorGUI();
		Assert.Equal( new[] { KeyCode.LeftArrow, KeyCode.None, KeyCode.None }, manager.controls[1].keys );
		Assert.Equal( new[] { KeyCode.A, KeyCode.D }, manager.controls[0].keys );
	}

	[Fact]
	public void MoverInspectorDisablesTheFieldThatItsModeDoesNotUse() {
		MoverSimple mover = Host.Make<MoverSimple>( "Mover", _m => { _m.angle = 30f; _m.speed = 2f; } );
		Editor editor = Editor.CreateEditor( mover );
		editor.OnInspectorGUI();
		// These fields are laid out without rects. The field that the current mode does not use
		// ends in "disabled".
		Assert.Equal( new[] { "Field movementType = angle", "Field angle = 30", "Field direction = (0.00, 0.00) disabled", "Field speed = 2" }, Host.Drawn );

		Host.Drawn.Clear();
		mover.movementType = MoverSimple.EMovementType.direction;
		editor.OnInspectorGUI();
		Assert.Equal( new[] { "Field movementType = direction", "Field angle = 30 disabled", "Field direction = (0.00, 0.00)", "Field speed = 2" }, Host.Drawn );
	}
}
