/// <summary>
/// Button handler that restarts the game through GlobalFuncs.ReStart when pressed.
/// </summary>
public class BtnRestart : BtnCtrlParent {
	public override void OnBtn() {
		GlobalFuncs.ReStart();
	}
}
