/*
 * The garage tabs, in the order of GarageWin_final.currentTab and of the view's tab arrays.
 */
public enum GarageTab
{
    cars = 0,
    rockets = 1,
    wheels = 2,
    ornaments = 3,
    fires = 4,
    weapon = 5,
}
