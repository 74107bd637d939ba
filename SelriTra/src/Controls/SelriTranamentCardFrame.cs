namespace SelriTra.Controls
{
    /// <summary>
    /// A tournament card that can also offer a second (replace) button.
    /// </summary>
    public class SelriTranamentCardFrame : EventCard
    {
        public bool IsVisibileButton { get; set; }
    }
}
