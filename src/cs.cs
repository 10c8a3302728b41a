namespace cs
{
}
