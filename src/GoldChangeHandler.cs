/// <summary>
/// Shows the current gold amount in resourceText at Start, and again on every gold change event
/// until destroyed.
/// </summary>
public class GoldChangeHandler : PropertyChangeHandler
{
    void Start()
    {
        ResourcesManager.OnGoldChange += HandleGoldChange;
        HandleGoldChange(ResourcesManager.Gold);
    }

    private void HandleGoldChange(int newAmount)
    {
        resourceText.text = string.Empty + newAmount;
    }

    void OnDestroy()
    {
        ResourcesManager.OnGoldChange -= HandleGoldChange;
    }
}
