/// <summary>
/// Something that ScreenClicker clicks when its raycast hits it.
/// </summary>
public interface IClickable
{
    void Click();
}
