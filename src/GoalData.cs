/// <summary>
/// Progress flags and counters the quest log reads to pick the current chapter.
/// </summary>
public class GoalData {
  public bool hasBeenToSubstrateMaker;
  public bool hasEverUnlockedPipes;
  public int substratesClaimed;
  public int machinesMade;
  public bool hasBeenToMachineMaker;
  public bool hasBeenToLifeSupport;
  public bool lifeSupportHasBeenOverFirstThreshold;
}
