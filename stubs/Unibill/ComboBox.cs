// Stand-in for Unibill's demo combo box (Unibill.Demo.ComboBox): the game only declares a field of this type.
namespace Unibill.Demo {
	public class ComboBox {
	}
}
