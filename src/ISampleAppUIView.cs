/// <summary>
/// A public interface to define the operations of a sample app user interface view
/// </summary>
public interface ISampleAppUIView
{
    void LoadView();

    void UnLoadView();

    void UpdateUI(bool tf);
}
