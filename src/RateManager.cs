using Ubase;

/// <summary>
/// Opens the native rate dialog with the caller's listeners.
/// </summary>
public class RateManager
{
    /// <summary>
    /// Blank placeholder: the game's feedback address is not part of these files.
    /// </summary>
    public const string FEEDBACK_EMAIL = "";

    private static RateManager _instance;

    public static RateManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new RateManager();
            }

            return _instance;
        }
    }

    public void ShowRateDialog(Rate.IOnRateClickListener rateClickListener, Rate.IOnCancelListener cancelListener, Rate.IOnStarClickListener starClickListener)
    {
        Rate rate = UBase.Instance.Rate;
        rate.setOnRateClickListener(rateClickListener);
        rate.setOnStarClickListener(starClickListener);
        rate.showRateDialog(FEEDBACK_EMAIL, cancelListener);
    }
}
