/*
 * Splits an overall 0–100 progress range across stages and, optionally, each stage across steps,
 * and reports the position at which each stage and step begins. Shares are normalized to sum to
 * 100, step shares are kept as absolute portions of the whole, and changing one share
 * redistributes the difference proportionally over the others. Getters require EndInitializing
 * first; setters work before it but recompute start positions only after it.
 */
using System;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.XmlObjectDeploer
{
internal class StageProgressPercentage
{
private double[] _StagePercentage;
private double[][] _StepPercentage;
private double[] _StageProgressPercentage;
private double[][] _StepProgressPercentage;
private bool _Initialized;

public StageProgressPercentage(params double[] stagePercentage)
{
if (stagePercentage == null)
{
throw new ArgumentNullException("stagePercentage");
}

// The caller's array is kept, not copied, and normalized in place below.
_StagePercentage = stagePercentage;
_StepPercentage = new double[_StagePercentage.Length][];
_StageProgressPercentage = new double[_StagePercentage.Length];
_StepProgressPercentage = new double[_StagePercentage.Length][];

_ValidatePercentage(_StagePercentage);
}

public void EndInitializing()
{
_RecalculateProgressPercentage(-1);
_Initialized = true;
}

public double this[int stageIndex]
{
get
{
_ValidateInitialized();
_ValidateStageIndex(stageIndex);
return _StageProgressPercentage[stageIndex];
}
set
{
_ValidateStageIndex(stageIndex);
_ValidatePercentValue(value);

double oldStagePercentage = _StagePercentage[stageIndex];
double[] steps = null;
// Turns step shares back into percentages of the old stage share so they can be rescaled to the new
// one.
if (_StepPercentage[stageIndex] != null)
{
steps = _StepPercentage[stageIndex];
for (int index = 0; index < steps.Length; index++)
{
steps[index] = steps[index] * 100d / oldStagePercentage;
}
}

// Other stages absorb the change proportionally, and their absolute step shares scale by the same
// factor: an old share of 50 set to 20 multiplies the rest by 80/50.
_RecalculatePercentage(_StagePercentage, stageIndex, value, 100d);
for (int stage = 0; stage < _StepPercentage.Length; stage++)
{
if (stage != stageIndex && _StepPercentage[stage] != null)
{
for (int index = 0; index < _StepPercentage[stage].Length; index++)
{
_StepPercentage[stage][index] *= (100d - value) / (100d - oldStagePercentage);
}
}
}

if (steps != null)
{
_SetStepPercentage(stageIndex, steps);
}

if (_Initialized)
{
if (stageIndex != 0)
{
_StageProgressPercentage[stageIndex] = _StageProgressPercentage[stageIndex - 1] + _StagePercentage[stageIndex - 1];
}

_RecalculateProgressPercentage(-1);
}
}
}

public double this[int stageIndex, int stepIndex]
{
get
{
_ValidateInitialized();
_ValidateStageIndex(stageIndex);
_ValidateStepIndex(stageIndex, stepIndex);
return _StepProgressPercentage[stageIndex][stepIndex];
}
set
{
_ValidateStageIndex(stageIndex);
_ValidatePercentValue(value);
_ValidateStepIndex(stageIndex, stepIndex);

// Redistributes within the stage so its steps still total the stage's share.
_RecalculatePercentage(_StepPercentage[stageIndex], stepIndex, value, _StagePercentage[stageIndex]);

if (_Initialized)
{
_RecalculateProgressPercentage(stageIndex);
}
}
}

public double GetStagePercentage(int stageIndex)
{
_ValidateInitialized();
_ValidateStageIndex(stageIndex);
return _StagePercentage[stageIndex];
}

public double GetStepPercentage(int stageIndex, int stepIndex)
{
_ValidateInitialized();
_ValidateStageIndex(stageIndex);
_ValidateStepIndex(stageIndex, stepIndex);
return _StepPercentage[stageIndex][stepIndex];
}

/// <summary>
/// Returns the stored array itself, holding absolute shares, not a copy.
/// </summary>
public double[] GetStepPercentage(int stageIndex)
{
_ValidateInitialized();
_ValidateStageIndex(stageIndex);
return _StepPercentage[stageIndex];
}

public void SetStepPercentage(int stageIndex, params double[] stepPercentage)
{
_ValidateStageIndex(stageIndex);
if (stepPercentage == null)
{
throw new ArgumentNullException("stepPercentage");
}

if (stepPercentage.Length != 0)
{
_ValidatePercentage(stepPercentage);
}

_SetStepPercentage(stageIndex, stepPercentage);

if (_Initialized)
{
_RecalculateProgressPercentage(stageIndex);
}
}

/// <summary>
/// Converts percent-of-stage to a share of the whole: a stage of 40 with steps of 25 and 75 stores
/// 10 and 30.
/// </summary>
private void _SetStepPercentage(int stageIndex, params double[] stepPercentage)
{
_StepPercentage[stageIndex] = new double[stepPercentage.Length];
Array.Copy(stepPercentage, _StepPercentage[stageIndex], stepPercentage.Length);

double stagePercentage = _StagePercentage[stageIndex];
for (int index = 0; index < stepPercentage.Length; index++)
{
_StepPercentage[stageIndex][index] = stepPercentage[index] * stagePercentage / 100d;
}
}

/// <summary>
/// Sets one entry and spreads the difference over the others by their size so the total stays at
/// sum: [25,25,50] with entry 0 set to 50 gives [50,16.67,33.33].
/// </summary>
private void _RecalculatePercentage(double[] percentage, int index, double newValue, double sum)
{
double difference = percentage[index] - newValue;
double restSum = sum - percentage[index];
percentage[index] = newValue;

for (int current = 0; current < percentage.Length; current++)
{
if (current != index)
{
percentage[current] += percentage[current] / restSum * difference;
}
}
}

/// <summary>
/// -1 recomputes from the start at 0, while a stage index restarts from that stage's stored start.
/// A stage with steps advances by its steps: stages 40 and 60, with stage 1 steps of 30 and 30,
/// give stage starts 0 and 40 and step starts 40 and 70.
/// </summary>
private void _RecalculateProgressPercentage(int stageIndex)
{
double progress = 0d;
if (stageIndex == -1)
{
stageIndex = 0;
}
else
{
progress = _StageProgressPercentage[stageIndex];
}

for (int stage = stageIndex; stage < _StagePercentage.Length; stage++)
{
_StageProgressPercentage[stage] = progress;

if (_StepPercentage[stage] == null || _StepPercentage[stage].Length == 0)
{
progress += _StagePercentage[stage];
}
else
{
double[] stepProgress = _StepProgressPercentage[stage] = new double[_StepPercentage[stage].Length];
for (int step = 0; step < stepProgress.Length; step++)
{
stepProgress[step] = progress;
progress += _StepPercentage[stage][step];
}
}
}
}

private void _ValidateStageIndex(int stageIndex)
{
if (stageIndex < 0 || stageIndex >= _StagePercentage.Length)
{
throw new ArgumentException("stageIndex");
}
}

private void _ValidatePercentValue(double value)
{
if (value > 100d || value < 0d)
{
throw new ArgumentException("value");
}
}

private void _ValidateStepIndex(int stageIndex, int stepIndex)
{
// A stage without steps accepts no step index.
if (stepIndex < 0 || _StepPercentage[stageIndex] == null || stepIndex >= _StepPercentage[stageIndex].Length)
{
throw new ArgumentException("stepIndex");
}
}

private void _ValidateInitialized()
{
if (!_Initialized)
{
throw new InvalidOperationException(Resource.ObjectWasNotInitialised);
}
}

private void _ValidatePercentage(double[] percentage)
{
double sum = 0d;
for (int index = 0; index < percentage.Length; index++)
{
sum += percentage[index];
}

// An exact sum of 100 is kept; other sums are scaled in place, e.g. [1,1,2] sums to 4 and becomes
// [25,25,50].
if (sum == 100d)
{
return;
}

for (int index = 0; index < percentage.Length; index++)
{
percentage[index] /= sum / 100d;
}
}
}
}
