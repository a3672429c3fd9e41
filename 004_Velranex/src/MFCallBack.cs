/// <summary>A call the main window queues with BeginInvoke.</summary>
public delegate void MFCallBack();
