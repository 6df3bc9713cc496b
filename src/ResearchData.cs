/*
 * Holds the unlocked research ids; Base starts unlocked.
 */
using System.Collections.Generic;

public class ResearchData {
  public HashSet<ResearchId> unlocked = new HashSet<ResearchId> { ResearchId.Base };

  public bool getUnlocked(ResearchId id) {
    return unlocked.Contains(id);
  }
}
