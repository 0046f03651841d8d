namespace prinodor.serialize
{
	public class DictionaryItem
	{
		public object Key;
		public object Value;
	}
}
