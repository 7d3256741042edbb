/// <summary>
/// Shows its text as SubPanel_Material does.
/// </summary>
public class SubPanel_TextoSemTitulo : SubPanel_Material
{
}
