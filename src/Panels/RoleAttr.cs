// One entry of a role's attribute config, as the editor test tool writes default config files of them.
public class RoleAttr
{
}
