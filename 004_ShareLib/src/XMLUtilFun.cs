namespace ShareLib
{
}
