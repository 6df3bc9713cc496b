/// <summary>
/// Research identifiers; adding one to the unlocked set makes its modes and recipes available.
/// </summary>
public enum ResearchId {
  Base,
  Pipes,
  Platforms,
  Lights,
  OverrideModules,
  HackSpikes,
  PowerCellManufacture,
  DisintegrationTool,
  MachineMoving,
}
