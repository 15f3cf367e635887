/*
 * Declares the delegate signatures used to raise file-open, save and load events, each with its
 * own event-argument type.
 */
namespace DocToolkit
{
	#region Delegates

	public delegate void OpenFileEventHandler( object sender, OpenFileEventArgs e ); 
	public delegate void SaveEventHandler   ( object sender, SerializationEventArgs e );
	public delegate void LoadEventHandler   ( object sender, SerializationEventArgs e );
	#endregion
}
