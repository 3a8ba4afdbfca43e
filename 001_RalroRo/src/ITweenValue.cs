using UnityEngine;
using ActionManagment;
using RalroRo;
using RalroRo.Helpers;

/// <summary>
/// Percentage passed to TweenValue is within 0..1; a negative duration plays it in reverse.
/// </summary>
public interface ITweenValue
{
	void TweenValue(float floatPercentage);
	bool ValidTarget();
	float duration { get; set; }
	bool ignoreTimeScale { get; set; }
	bool late { get; set; }
	void Finished();
}
