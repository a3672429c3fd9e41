/// <summary>The clipboard the manager copies permanent data through.</summary>
public class ClipBoard
{
}
