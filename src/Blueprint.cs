/*
 * Panel showing one step's number and assignment text; both setters return the panel for chaining.
 */
using UnityEngine;
using UnityEngine.UI;

public class Blueprint : Panel
{
	public Text stepNumber;
	public Text assignment;
	public Button confirmButton;

	public Blueprint SetStepNumber (int stepNumber)
	{
		// Steps are zero-based: step 0 is displayed as 1.
		this.stepNumber.text = (stepNumber + 1).ToString ();
		return this;
	}

	public Blueprint SetAssignment (string assignment)
	{
		this.assignment.text = assignment;
		return this;
	}
}
