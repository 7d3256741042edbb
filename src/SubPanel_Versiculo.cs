/// <summary>
/// Shows its text as SubPanel_Material does.
/// </summary>
public class SubPanel_Versiculo : SubPanel_Material
{
}
