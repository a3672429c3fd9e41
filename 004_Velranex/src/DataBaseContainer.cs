/// <summary>The database container of the open permanent data, as the kernel holds it.</summary>
public static class DataBaseContainer
{
	public static unsafe H_DataBaseContainer* HpDataBaseContainer => global::Module1.DataBaseContainer_Get();
}
