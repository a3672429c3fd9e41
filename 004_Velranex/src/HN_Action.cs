/// <summary>An action of the permanent data, kept in the actions' list.</summary>
public class HN_Action : HN_EditedObject
{
}
