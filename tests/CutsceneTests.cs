/*
 * Checks the timed cutscene handlers: each Steps call names objects, then asserts their on or off
 * states after every command. Build leaves these handlers inactive, so "on <handler>" runs their
 * Awake and OnEnable, and a wait of 4.9 and then 0.2 seconds brackets a five-second switch, each
 * frame being 0.02 seconds.
 */
using Xunit;

public class CutsceneTests
{
    /// <summary>
    /// Once the handler is turned off mid-delay, the dummies stay shown and even a six-second wait
    /// does not hide them.
    /// </summary>
    [Fact]
    public void DrugDealingShowsTheDummiesForDelayTimeOnEachEnableUntilTurnedOff() =>
        new Play("DrugDealingHandler").Steps("cutSceneCam dummyCriminals realCriminals",
            "wait 0 => off off on", "on DrugDealingHandler => on on off", "wait 4.9 => on on off", "wait 0.2 => off off on",
            "off DrugDealingHandler => off off on", "on DrugDealingHandler => on on off", "off DrugDealingHandler => on on off", "wait 6 => on on off");

    [Fact]
    public void HeistShowsTheCameraForSixSecondsOnEachEnable() =>
        new Play("HiestHandler").Steps("dummyCriminals cutSceneCam",
            "on HiestHandler => on on", "wait 5.9 => on on", "wait 0.2 => on off", "off HiestHandler => on off", "on HiestHandler => on on");

    [Fact]
    public void RobberyShowsTheCutsceneAfterThreeSecondsForSix() =>
        new Play("RoberyHandler").Steps("dummyCriminals cutSceneCam",
            "on RoberyHandler => off off", "wait 2.9 => off off", "wait 0.2 => on on", "wait 5.8 => on on", "wait 0.2 => off off");

    [Fact]
    public void BombBlastShowsTheBombAfterTwoSecondsAndTheCameraForSeven() =>
        new Play("BombBlast").Steps("Bomb cutSceneCam",
            "on BombBlast => off off", "wait 1.9 => off off", "wait 0.2 => on on", "wait 6.8 => on on", "wait 0.2 => on off");
}
