/*
 * Carries the mode, stage number and win flag of a finished stage.
 */
using Core;
using UnityEngine;

public class StageEndArgs {
	public bool winned;
    public Mode mode;
    public int stage;
	public StageEndArgs(Mode mode, int stage, bool winned) {
		this.mode = mode;
		this.stage = stage;
		this.winned = winned;
	}
}
