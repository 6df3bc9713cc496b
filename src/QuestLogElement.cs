/*
 * A UI Toolkit panel that shows the current quest chapter. update walks an ordered chain of quest
 * checks; the first check whose goal is not yet met sets the heading, fills item rows and stops
 * the chain. Rows are pooled: update hides them all and resets questItemsIndex, then addQuestItem
 * reuses or appends rows in order. Three public flags are raised as the chain passes milestones.
 * ToggleVisibility animates the panel and its rows on or off screen with a DOTween sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine.UIElements;
using Color = UnityEngine.Color;

public class QuestLogElement : VisualElement {
  new public class UxmlFactory : UxmlFactory<QuestLogElement> {
  }

  private Sequence _tween;
  private Label heading;
  private Label substrateProgressLabel;
  private Label machineMakerProgressLabel;
  /// <summary>
  /// Starts true, so the first ToggleVisibility call hides the panel.
  /// </summary>
  private bool visable = true;

  /// <summary>
  /// This is read from the global SystemHolder on every access, so the world must exist whenever
  /// update runs.
  /// </summary>
  private World world => SystemHolder.instance.world;

  private int questItemsIndex;
  public bool shouldShowSubstrateProgress;
  public bool shouldShowMachineMakerProgress;
  public bool shouldShowLifeSupportProgress;

  public QuestLogElement() {
    heading = new Label {
      text = "Quest chapter name",
      name = "quest-heading"
    };
    heading.AddToClassList("hudtext-large-bold");
    Add(heading);
  }

  private List<QuestItemElement> questItems = new List<QuestItemElement>();

  /// <summary>
  /// Reuses the row at questItemsIndex and creates one only when the pool runs out. Rows are never
  /// removed, so the pool grows to the largest number of rows any chapter has used.
  /// </summary>
  private void addQuestItem(string title, string description = "", bool completed = false) {
    if (questItemsIndex >= questItems.Count) {
      var el = new QuestItemElement();
      questItems.Add(el);
      Add(el);
    }

    QuestItemElement item = questItems[questItemsIndex];

    item.title = title;
    item.description = description;

    item.setCompleted(completed);

    item.style.display = DisplayStyle.Flex;

    questItemsIndex += 1;
  }

  /// <summary>
  /// Each quest method returns false once its goal is met, so update falls through to the next one.
  /// It returns true after drawing its chapter, which ends the chain.
  /// </summary>
  private bool questOpenHackSpikeDoor() {
    if (getOpenedHackSpikeDoorCount() > 0) {
      return false;
    }

    heading.text = "Open the door";

    addQuestItem("Pick up a hack spike", "", world.data.inventory.getCount(InventoryItemPrototypeId.HackSpike) > 0);
    addQuestItem("Use the hack spike on the door");

    return true;
  }

  private bool questGoToSubstrateMaker() {
    if (world.data.goalData.hasBeenToSubstrateMaker) {
      return false;
    }

    heading.text = "Unlock tech";

    addQuestItem("Go to the substrate maker");

    return true;
  }

  private bool questUpdateUnlockPipes() {
    if (world.data.goalData.hasEverUnlockedPipes) {
      return false;
    }

    heading.text = "Unlocking Pipes";

    addQuestItem("Pick up the tech substrate", completed: world.data.goalData.substratesClaimed > 0);
    addQuestItem("Research pipes", "Place the tech substrate in the pipes research node");

    return true;
  }

  /// <summary>
  /// Scans every slab slot, counting allocated single-item doors whose upgrade slot 0 is set.
  /// </summary>
  private unsafe int getOpenedHackSpikeDoorCount() {
    var ret = 0;

    for (int i = 0; i < world.props.slabs.size; i++) {
      var prop = world.props.slabs.get(i);

      if (prop->slabHeader.allocated && prop->prototypeId == PropPrototypeId.DoorSingleItem && prop->getUpgraded(0)) {
        ret += 1;
      }
    }

    return ret;
  }

  private bool questExplore() {
    // This chapter stays active until more than three such doors are open: with 3 opened it still
    // shows, and with 4 it passes.
    if (getOpenedHackSpikeDoorCount() > 3) {
      return false;
    }

    heading.text = "Explore";

    addQuestItem("Research Hack spikes", "", world.data.researchData.getUnlocked(ResearchId.HackSpikes));
    addQuestItem("Craft a hack spike", "", world.data.inventory.getCount(InventoryItemPrototypeId.HackSpike) > 0);
    addQuestItem("Use a hack spike on a door");

    return true;
  }

  private unsafe int getOpenedOverrideModuleDoorCount() {
    var ret = 0;

    for (int i = 0; i < world.props.slabs.size; i++) {
      var prop = world.props.slabs.get(i);

      if (prop->slabHeader.allocated && prop->prototypeId == PropPrototypeId.DoorGarageItem &&
          prop->getUpgraded(0)) {
        ret += 1;
      }
    }

    return ret;
  }

  private bool questUpdateOpenDoor() {
    if (getOpenedOverrideModuleDoorCount() > 0) {
      return false;
    }

    heading.text = "Open the big door";

    addQuestItem("Research Machine Moving", "", world.data.researchData.getUnlocked(ResearchId.MachineMoving));
    addQuestItem("Research Override Modules", "", world.data.researchData.getUnlocked(ResearchId.OverrideModules));
    addQuestItem("Override the door");

    return true;
  }

  private bool questUpdateMakeAMachine() {
    if (world.data.goalData.machinesMade > 0) {
      return false;
    }

    heading.text = "Craft a machine";

    addQuestItem("Go to the machine maker", "", completed: world.data.goalData.hasBeenToMachineMaker);

    // The flag is raised mid-chapter only after the machine maker has been visited; otherwise it
    // keeps the false value that update set.
    if (world.data.goalData.hasBeenToMachineMaker) {
      shouldShowMachineMakerProgress = true;
    }

    addQuestItem("Craft a machine", "");

    return true;
  }

  private bool questUpdateActivateLifeSupport() {
    if (world.data.goalData.lifeSupportHasBeenOverFirstThreshold) {
      return false;
    }

    heading.text = "Fix life support";

    addQuestItem("Go to the life support machine", "", completed: world.data.goalData.hasBeenToLifeSupport);

    if (world.data.goalData.hasBeenToLifeSupport) {
      shouldShowLifeSupportProgress = true;
    }
    
    // This row is never marked completed; the chapter ends only when
    // lifeSupportHasBeenOverFirstThreshold becomes true.
    addQuestItem("Raise life support to " + Utils.formatSecondsAsTime(315360000.0));

    return true;
  }

  private void questUpdateFinal() {
    heading.text = "YOU'RE WINNER";
  }

  public void update() {
    foreach (var q in questItems) {
      q.style.display = DisplayStyle.None;
    }

    questItemsIndex = 0;

    // The flags are reset first and then raised cumulatively as the chain passes each point. For
    // example, with pipes unlocked but the big door still closed, the substrate flag ends up true
    // and the machine-maker flag stays false.
    shouldShowSubstrateProgress = false;
    shouldShowMachineMakerProgress = false;
    shouldShowLifeSupportProgress = false;
    
    if (questOpenHackSpikeDoor()) return;
    if (questGoToSubstrateMaker()) return;
    if (questUpdateUnlockPipes()) return;
    
    shouldShowSubstrateProgress = true;

    if (questExplore()) return;
    if (questUpdateOpenDoor()) return;
    if (questUpdateMakeAMachine()) return;

    shouldShowMachineMakerProgress = true;

    if (questUpdateActivateLifeSupport()) return;

    shouldShowLifeSupportProgress = true;

    questUpdateFinal();
  }

  public void ToggleVisibility(bool skip = false) {
    // Killing the running sequence first stops a quick second toggle from interleaving its
    // callbacks with the first.
    _tween.Kill();
    _tween = DOTween.Sequence();

    visable = !visable;

    // Showing reveals the panel first, then each row top to bottom with a 0.5 s wait before each
    // one. Hiding removes the rows bottom to top with the wait after each, then the panel last.
    // skip drops all the waits.
    if (visable) {
      _tween.AppendCallback(SetOnScreen);
      foreach (var child in hierarchy.Children()) {
        if (child is QuestItemElement) {
          if (!skip) _tween.AppendInterval(0.5f);
          // Each lambda captures that iteration's child, so every callback targets its own row.
          _tween.AppendCallback(() => (child as QuestItemElement).SetOnScreen());
        }
      }

      _tween.Play();
    }
    else {
      foreach (var child in hierarchy.Children().Reverse()) {
        if (child is QuestItemElement) {
          _tween.AppendCallback(() => (child as QuestItemElement).SetOffScreen());
          if (!skip) _tween.AppendInterval(0.5f);
        }
      }

      _tween.AppendCallback(SetOffScreen);
      _tween.Play();
    }
  }

  public void SetOffScreen() {
    // Visibility is only the "offscreen" class; how it looks is defined by the stylesheet.
    AddToClassList("offscreen");
  }

  public void SetOnScreen() {
    RemoveFromClassList("offscreen");
  }
}
