/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace MELVANIA.Net {
    public sealed class ClientTest {

        public ClientTest() {

        }

    }
}
