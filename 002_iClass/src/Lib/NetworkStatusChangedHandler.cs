/*
 * Delegate type for handlers taking a sender and NetworkStatusChangedArgs, returning nothing.
 */
namespace iClass.Lib
{
    public delegate void NetworkStatusChangedHandler(object sender, NetworkStatusChangedArgs e);
}
