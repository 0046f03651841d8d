namespace Game
{
    public delegate void PrintDelegate(string inMessage);
}
