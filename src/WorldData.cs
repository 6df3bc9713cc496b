/// <summary>
/// Keeps the world's research unlocks, item inventory and goal progress together.
/// </summary>
public class WorldData {
  public ResearchData researchData = new ResearchData();
  public Inventory inventory = new Inventory();
  public GoalData goalData = new GoalData();
}
