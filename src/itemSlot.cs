/// <summary>
/// An empty slot shares nullItem at count 0; a nonzero id gives a slot holding one new item.
/// </summary>
public class itemSlot {
	public item held;
	public int count;
	public int id;
	public itemSlot(){
		held = item.nullItem;
	}
	public itemSlot(int i){
		if (i == 0)
			held = item.nullItem;
		else {
			held = new item (i);
			count = 1;
		}
	}
}
