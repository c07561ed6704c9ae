/// <summary>
/// Login form of the old user panel (GUIUser), posted like the other PostForms.
/// </summary>
public class Login : PostForm
{
}
