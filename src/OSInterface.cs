/// <summary>
/// Calls into the device's store. Billing is not part of this build: the store never reports a
/// paid order.
/// </summary>
public static class OSInterface
{
    /// <summary>
    /// Looks for paid orders that the server has not yet been told of; there are none.
    /// </summary>
    public static void CheckOrder()
    {
    }
}
