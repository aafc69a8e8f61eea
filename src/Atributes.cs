/// <summary>
/// Holds the kite catalogue and the interface texts in English, Portuguese and Spanish. The
/// constructor fills kiteList with one pipe-separated line per kite. Awake then runs
/// FillUpKiteData, which splits and parses each line, builds a Kite through NewKite and appends it
/// to kiteArray in list order, while also counting how often each cut power and resistance value
/// occurs. NewKite works out each kite's price from its three stats and picks the material tiling
/// and offset by model index. Awake also replaces the six text arrays, so neither kiteArray nor the
/// texts are ready until Awake has run.
/// </summary>
[System.Serializable]
public class Atributes : UnityEngine.MonoBehaviour {
	/// <summary>
	/// Count of how many catalogue entries have each cut power value, indexed by that value as an
	/// integer. FillUpKiteData recreates it on every run with ten zeroed slots, so it can only
	/// count values 0 to 9.
	/// </summary>
	private int[] powTest;
	/// <summary>
	/// Count of how many catalogue entries have each resistance value, built the same way as
	/// powTest: ten slots, reset on every FillUpKiteData run and indexed by the integer value.
	/// </summary>
	private int[] resTest;
	/// <summary>
	/// Kite objects built from kiteList, one per entry and in the same order, so index i here
	/// matches entry i of kiteList, not texture index i. FillUpKiteData creates a new UnityScript
	/// Array for it, so it stays unset until Awake has run.
	/// </summary>
	public UnityScript.Lang.Array kiteArray;
	/// <summary>
	/// Raw catalogue source. Each entry is a string of nine fields separated by '|': model index,
	/// texture index, velocity, cut power, resistance, rarity, then the English, Portuguese and
	/// Spanish names. FillUpKiteData reads the fields by position in exactly this order.
	/// </summary>
	public UnityScript.Lang.Array kiteList;
	/// <summary>
	/// Interface texts in English. langPT and langESP hold the same 35 messages at the same
	/// positions, so a caller picks one language array and reads one index. For example, index 0 is
	/// the player name label and index 34 the sell label in all three.
	/// </summary>
	public string[] langENG;
	public string[] langPT;
	/// <summary>
	/// Several Spanish tutorial texts, indexes 15 to 19, are single lines where the English and
	/// Portuguese versions break the text with \n, so the same index can lay out differently per
	/// language.
	/// </summary>
	public string[] langESP;
	/// <summary>
	/// Loading-screen tips in English. Element 0 is a prefix label rather than a tip. Dicas and
	/// Consejos keep the same twelve positions, so a tip index from 1 to 11 gives the same message
	/// in each language.
	/// </summary>
	public string[] Tips;
	public string[] Dicas;
	public string[] Consejos;
	/// <summary>
	/// Runs when the component instance is created, so kiteList holds every entry before Awake
	/// reads it. Entries are grouped by texture index, 0 through 147, and one texture can appear
	/// under several models with different stats. For example, texture 1 is model 0 with stats 5,
	/// 4, 4 and model 2 with stats 5, 5, 3.
	/// </summary>
	public Atributes() {
		// Stats in these entries run from 3 to 9, which keeps them inside the ten-slot counts in
		// FillUpKiteData. Rarity runs from 0 to 9, and only rarity 9 changes anything in NewKite:
		// it doubles the price. The first entry is the only one with rarity 0.
		this.kiteList = new UnityScript.Lang.Array(new object[] {
		    "0|0|3|4|6|0|Recycled|Reciclável|Reciclable",
		    "0|1|5|4|4|1|Star|Estrela|Estrella",
		    "2|1|5|5|3|1|Star|Estrela|Estrella",
		    "0|2|5|3|4|1|Brazil|Brasil|Brasil",
		    "5|2|5|6|5|9|Brazil|Brasil|Brasil",
		    "0|3|5|3|5|1|Quad Color|Quatro Cores|Cuatro Colores",
		    "1|3|3|4|6|1|Quad Color|Quatro Cores|Cuatro Colores",
		    "4|3|4|6|4|1|Quad Color|Quatro Cores|Cuatro Colores",
		    "5|3|5|5|3|1|Quad Color|Quatro Cores|Cuatro Colores",
		    "0|4|6|4|3|1|Red n' Black|Vermelha e Preta|Roja y Negra",
		    "1|4|4|6|3|1|Red n' Black|Vermelha e Preta|Roja y Negra",
		    "3|4|4|3|6|1|Red n' Black|Vermelha e Preta|Roja y Negra",
		    "4|4|4|3|5|1|Red n' Black|Vermelha e Preta|Roja y Negra",
		    "5|4|5|4|4|1|Red n' Black|Vermelha e Preta|Roja y Negra",
		    "0|5|5|3|4|1|X-Kite|X-Pipa|X-Cometa",
		    "2|5|3|3|6|1|X-Kite|X-Pipa|X-Cometa",
		    "0|6|5|4|4|1|Plaid in Gray|Xadrez Cinza|Ajedrez Gris",
		    "1|6|3|6|5|1|Plaid in Gray|Xadrez Cinza|Ajedrez Gris",
		    "3|6|4|4|6|1|Plaid in Gray|Xadrez Cinza|Ajedrez Gris",
		    "4|6|6|4|3|1|Plaid in Gray|Xadrez Cinza|Ajedrez Gris",
		    "5|6|5|5|3|1|Plaid in Gray|Xadrez Cinza|Ajedrez Gris",
		    "0|7|4|5|5|1|Cross|Cruz|Cruce",
		    "1|7|4|4|6|1|Cross|Cruz|Cruce",
		    "2|7|5|6|3|1|Cross|Cruz|Cruce",
		    "0|8|4|3|6|1|Splited|Dividida|Dividida",
		    "1|8|6|3|4|1|Splited|Dividida|Dividida",
		    "2|8|4|6|4|1|Splited|Dividida|Dividida",
		    "3|8|4|4|5|1|Splited|Dividida|Dividida",
		    "4|8|4|5|5|1|Splited|Dividida|Dividida",
		    "5|8|3|6|4|1|Splited|Dividida|Dividida",
		    "0|9|4|3|6|1|Chess|Xadrez|Ajedrez",
		    "1|9|3|6|4|1|Chess|Xadrez|Ajedrez",
		    "0|10|6|4|3|1|Pink|Rosinha|Rosada",
		    "1|10|5|6|6|9|Pink|Rosinha|Rosada",
		    "0|11|5|4|5|1|Blue Stripe|Listra Azul|Raya Azul",
		    "2|11|5|5|4|1|Blue Stripe|Listra Azul|Raya Azul",
		    "0|12|4|5|5|1|D Stripe|Lista D|Raya D",
		    "4|12|3|6|4|1|D Stripe|Lista D|Raya D",
		    "5|12|3|5|5|1|D Stripe|Lista D|Raya D",
		    "0|13|6|3|4|1|Little Bee|Abelinha|Abejita",
		    "1|13|3|4|6|1|Little Bee|Abelinha|Abejita",
		    "2|13|3|6|4|1|Little Bee|Abelinha|Abejita",
		    "3|13|5|4|4|1|Little Bee|Abelinha|Abejita",
		    "4|13|5|6|6|9|Little Bee|Abelinha|Abejita",
		    "0|14|6|6|5|5|Tiger|Tigre|Tigre",
		    "0|15|5|3|4|1|England|Inglaterra|Inglaterra",
		    "0|16|4|5|5|1|Green with Black|Verde e Preta|Verde y Negra",
		    "1|16|5|6|3|1|Green with Black|Verde e Preta|Verde y Negra",
		    "2|16|4|6|6|9|Green with Black|Verde e Preta|Verde y Negra",
		    "4|16|5|3|4|1|Green with Black|Verde e Preta|Verde y Negra",
		    "5|16|6|4|3|1|Green with Black|Verde e Preta|Verde y Negra",
		    "0|17|5|6|7|5|Jeans|Jeans|Jeans",
		    "1|17|5|7|6|4|Jeans|Jeans|Jeans",
		    "3|17|4|7|7|4|Jeans|Jeans|Jeans",
		    "5|17|6|5|7|3|Jeans|Jeans|Jeans",
		    "0|18|5|5|5|1|Gen. Orange|Gen. Laranja|Gen. Naranja",
		    "5|18|3|6|4|1|Gen. Orange|Gen. Laranja|Gen. Naranja",
		    "0|19|7|6|5|4|Spider Kite|Pipa Aranha|Cometa Araña",
		    "1|19|7|5|6|6|Spider Kite|Pipa Aranha|Cometa Araña",
		    "4|19|7|4|7|5|Spider Kite|Pipa Aranha|Cometa Araña",
		    "5|19|6|7|5|3|Spider Kite|Pipa Aranha|Cometa Araña",
		    "0|20|6|5|7|3|Horus|Hórus|Hórus",
		    "1|20|5|7|6|2|Horus|Hórus|Hórus",
		    "3|20|5|5|8|3|Horus|Hórus|Hórus",
		    "5|20|5|8|5|6|Horus|Hórus|Hórus",
		    "0|21|4|6|5|1|USA|EUA|EUA",
		    "5|21|5|5|5|1|USA|EUA|EUA",
		    "0|22|4|7|6|4|Alien|Etezinho|Alienígena",
		    "0|23|5|4|6|1|Blue Sky|Céu Azul|Cielo Azul",
		    "0|24|7|5|7|5|Little Dinosaur|Dinossaurozinho|Dinosauriozito",
		    "0|25|6|5|6|4|Little Zombie|Zumbizinho|Zumbizito",
		    "2|25|5|6|6|3|Little Zombie|Zumbizinho|Zumbizito",
		    "5|25|7|7|6|9|NoBrain|Desmiolado|Zumbizito",
		    "0|26|8|5|7|9|Happy Kite|Pipalegre|Cometa Feliz",
		    "0|27|6|6|6|6|Little Pony|Pequeno Pônei|Pequeño Poni",
		    "0|28|4|9|3|6|huehue BR BR|huehue BR BR|huehue BR BR",
		    "0|29|5|6|5|5|Jurassic Kite|Jurássica|Cometa Jurásico",
		    "0|30|5|6|5|4|Modern|Moderna|Moderna",
		    "1|30|6|5|5|4|Modern|Moderna|Moderna",
		    "0|31|5|5|6|4|Linux|Linux|Linux",
		    "2|31|6|5|5|5|Linux|Linux|Linux",
		    "0|32|4|7|7|9|Panda|Panda|Panda",
		    "1|32|5|7|6|5|Panda|Panda|Panda",
		    "2|32|6|5|7|3|Panda|Panda|Panda",
		    "0|33|5|4|5|1|Striped|Listrada|Rayada",
		    "1|33|6|7|5|9|Striped|Listrada|Rayada",
		    "2|33|5|5|4|1|Striped|Listrada|Rayada",
		    "3|33|3|6|5|1|Striped|Listrada|Rayada",
		    "4|33|6|5|3|1|Striped|Listrada|Rayada",
		    "0|34|7|7|4|9|Shartmander|Shartmander|Shartmander",
		    "5|34|6|7|5|5|Shartmander|Shartmander|Shartmander",
		    "0|35|4|6|5|1|Argentina|Argentina|Argentina",
		    "1|35|4|5|6|1|Argentina|Argentina|Argentina",
		    "2|35|4|6|5|1|Argentina|Argentina|Argentina",
		    "3|35|6|4|5|1|Argentina|Argentina|Argentina",
		    "4|35|5|4|6|1|Argentina|Argentina|Argentina",
		    "5|35|6|5|4|1|Argentina|Argentina|Argentina",
		    "1|36|7|5|6|6|Funny Cat|Gatinho|Gatito",
		    "2|36|6|5|7|5|Funny Cat|Gatinho|Gatito",
		    "3|36|5|7|6|9|Funny Cat|Gatinho|Gatito",
		    "4|36|7|5|6|6|Funny Cat|Gatinho|Gatito",
		    "5|36|5|7|6|3|Funny Cat|Gatinho|Gatito",
		    "1|37|8|4|6|3|Flash Kite|Pipa Relâmpago|Flash Cometa",
		    "2|37|7|4|7|6|Flash Kite|Pipa Relâmpago|Flash Cometa",
		    "5|37|8|5|5|5|Flash Kite|Pipa Relâmpago|Flash Cometa",
		    "0|38|5|7|6|5|Captain|Capitão|Capitán",
		    "1|38|5|8|5|6|Captain|Capitão|Capitán",
		    "2|38|4|8|6|2|Captain|Capitão|Capitán",
		    "0|39|5|4|7|9|Keep Calm|Keep Calm|Keep Calm",
		    "1|39|6|6|5|4|Keep Calm|Keep Calm|Keep Calm",
		    "2|39|3|5|8|6|Keep Calm|Keep Calm|Keep Calm",
		    "0|40|6|5|4|1|Quickly|Quickly|Quickly",
		    "1|40|8|5|5|9|Quickly|Quickly|Quickly",
		    "0|41|5|5|5|1|Gen. Blue|Gen. Azul|Gen. Azul",
		    "2|41|5|6|4|1|Gen. Blue|Gen. Azul|Gen. Azul",
		    "5|41|6|4|5|1|Gen. Blue|Gen. Azul|Gen. Azul",
		    "0|42|4|5|6|1|Gen. Stripe|Gen. Listra|Gen. Rayas",
		    "1|42|5|4|6|1|Gen. Stripe|Gen. Listra|Gen. Rayas",
		    "2|42|6|4|5|1|Gen. Stripe|Gen. Listra|Gen. Rayas",
		    "0|43|5|8|5|9|Bacon|Bacon|Tocino",
		    "0|44|7|5|6|4|Black Cat|Gato Preto|Gato Negro",
		    "1|44|6|7|5|5|Black Cat|Gato Preto|Gato Negro",
		    "2|44|6|5|7|5|Black Cat|Gato Preto|Gato Negro",
		    "0|45|7|7|7|4|Skull|Caveira|Cráneo",
		    "0|46|7|6|5|5|Stare Dad|Stare Dad|Stare Dad",
		    "0|47|5|6|5|1|Lightabers|Sabres de Luz|Sable de Luz",
		    "1|47|6|5|5|3|Lightabers|Sabres de Luz|Sable de Luz",
		    "5|47|5|5|6|4|Lightabers|Sabres de Luz|Sable de Luz",
		    "0|48|5|5|6|4|Disco|Disco|Disco",
		    "1|48|6|5|5|5|Disco|Disco|Disco",
		    "3|48|5|6|5|4|Disco|Disco|Disco",
		    "5|48|6|5|5|2|Disco|Disco|Disco",
		    "0|49|5|5|6|1|Portugal|Portugal|Portugal",
		    "2|49|5|6|5|1|Portugal|Portugal|Portugal",
		    "0|50|5|5|5|1|Red X|X Vermelho|X Rojo",
		    "0|51|7|5|6|6|Pirate|Pirata|Pirata",
		    "1|51|6|7|5|2|Pirate|Pirata|Pirata",
		    "2|51|5|6|7|4|Pirate|Pirata|Pirata",
		    "0|52|4|5|6|1|Just Art|Apenas Arte|Sólo Arte",
		    "1|52|5|6|4|1|Just Art|Apenas Arte|Sólo Arte",
		    "3|52|6|5|4|1|Just Art|Apenas Arte|Sólo Arte",
		    "4|52|4|6|5|1|Just Art|Apenas Arte|Sólo Arte",
		    "0|53|6|7|5|5|Batkite|Batpipa|Batcometa",
		    "1|53|5|7|6|4|Batkite|Batpipa|Batcometa",
		    "2|53|7|5|6|3|Batkite|Batpipa|Batcometa",
		    "0|54|5|8|5|9|Graffiti Colored|Grafite Colorido|Grafito Colorido",
		    "1|54|6|7|5|5|Graffiti Colored|Grafite Colorido|Grafito Colorido",
		    "0|55|6|5|6|5|Triceratops|Triceratops|Triceratops",
		    "0|56|5|6|6|6|Dinofaur|Dinofauvo|Dinofaurio",
		    "0|57|7|8|5|5|Dragon|Dragão|Dragón",
		    "0|58|5|9|4|9|Graffiti Devil|Grafite Diabo|Grafito Diablo",
		    "5|58|6|7|7|6|Graffiti Devil|Grafite Diabo|Grafito Diablo",
		    "0|59|6|7|3|9|Smile|Smile|Smile",
		    "1|59|6|5|5|1|Smile|Smile|Smile",
		    "2|59|5|6|5|1|Smile|Smile|Smile",
		    "0|60|6|8|5|6|Flames|Chamas|Llamas",
		    "1|60|8|5|6|4|Flames|Chamas|Llamas",
		    "2|60|8|6|5|6|Flames|Chamas|Llamas",
		    "5|60|5|8|6|3|Flames|Chamas|Llamas",
		    "0|61|6|5|6|4|Cats Squares|Quadrado de Gatos|Cuadrado de Gatos",
		    "0|62|6|6|5|4|Strange Eyes|Olhos Estranhos|Ojos Extraños",
		    "1|62|5|6|6|4|Strange Eyes|Olhos Estranhos|Ojos Extraños",
		    "0|63|5|6|6|6|Letters|Letras|Letras",
		    "1|63|6|6|5|3|Letters|Letras|Letras",
		    "3|63|7|7|5|9|Letters|Letras|Letras",
		    "5|63|6|5|6|1|Letters|Letras|Letras",
		    "0|64|6|5|7|5|Polygons|Polígonos|Polígonos",
		    "1|64|7|6|5|5|Polygons|Polígonos|Polígonos",
		    "2|64|5|7|6|6|Polygons|Polígonos|Polígonos",
		    "3|64|7|5|6|5|Polygons|Polígonos|Polígonos",
		    "4|64|5|6|7|5|Polygons|Polígonos|Polígonos",
		    "5|64|6|7|5|5|Polygons|Polígonos|Polígonos",
		    "0|65|6|4|5|1|Ypsison|Ypsilon|Ypsilón",
		    "1|65|5|4|6|1|Ypsison|Ypsilon|Ypsilón",
		    "5|65|5|6|4|1|Ypsison|Ypsilon|Ypsilón",
		    "0|66|5|7|7|4|Lego|Lego|Lego",
		    "1|66|7|7|5|5|Lego|Lego|Lego",
		    "3|66|7|5|7|5|Lego|Lego|Lego",
		    "0|67|6|7|6|6|Red Waves|Ondas Vermelhas|Olas Rojas",
		    "0|68|7|5|6|5|Red Circles|Círculos Vermelhos|Círculos Rojos",
		    "1|68|7|6|5|5|Red Circles|Círculos Vermelhos|Círculos Rojos",
		    "3|68|6|5|7|5|Red Circles|Círculos Vermelhos|Círculos Rojos",
		    "0|69|6|5|5|1|Colored Diamonds|Losangos Coloridos|Diamantes Coloridos",
		    "1|69|5|6|5|1|Colored Diamonds|Losangos Coloridos|Diamantes Coloridos",
		    "3|69|5|5|6|1|Colored Diamonds|Losangos Coloridos|Diamantes Coloridos",
		    "4|69|5|6|4|1|Colored Diamonds|Losangos Coloridos|Diamantes Coloridos",
		    "5|69|4|5|6|1|Colored Diamonds|Losangos Coloridos|Diamantes Coloridos",
		    "0|70|5|6|5|3|Retro Waves|Ondas Retrô|Olas Retro",
		    "5|70|5|5|6|2|Retro Waves|Ondas Retrô|Olas Retro",
		    "0|71|4|6|5|1|ZigZag|ZigZag|ZigZag",
		    "1|71|4|5|6|1|ZigZag|ZigZag|ZigZag",
		    "3|71|6|4|5|1|ZigZag|ZigZag|ZigZag",
		    "5|71|6|5|4|1|ZigZag|ZigZag|ZigZag",
		    "0|72|6|5|5|1|Canada|Canadá|Canada",
		    "2|72|5|6|5|1|Canada|Canadá|Canada",
		    "0|73|6|4|5|1|Germany|Alemanha|Alemania",
		    "1|73|3|6|6|5|Germany|Alemanha|Alemania",
		    "2|73|4|6|6|1|Germany|Alemanha|Alemania",
		    "3|73|6|4|6|4|Germany|Alemanha|Alemania",
		    "4|73|6|5|5|2|Germany|Alemanha|Alemania",
		    "0|74|5|5|6|1|Hong Kong|Hong Kong|Hong Kong",
		    "2|74|6|5|5|1|Hong Kong|Hong Kong|Hong Kong",
		    "0|75|6|4|5|1|Flying Cubes|Cubos Voadores|Cubos Voladores",
		    "1|75|4|6|5|1|Flying Cubes|Cubos Voadores|Cubos Voladores",
		    "5|75|4|5|6|1|Flying Cubes|Cubos Voadores|Cubos Voladores",
		    "0|76|4|5|6|1|Thailand|Tailândia|Tailandia",
		    "1|76|6|4|5|1|Thailand|Tailândia|Tailandia",
		    "2|76|5|4|6|1|Thailand|Tailândia|Tailandia",
		    "3|76|6|5|4|1|Thailand|Tailândia|Tailandia",
		    "0|77|5|6|4|1|Mexico|México|México",
		    "1|77|4|5|6|1|Mexico|México|México",
		    "2|77|5|6|4|1|Mexico|México|México",
		    "4|77|6|5|4|1|Mexico|México|México",
		    "5|77|6|4|5|1|Mexico|México|México",
		    "0|78|6|5|5|1|Korea|Coreia|Corea",
		    "0|79|5|6|5|1|Indonesia|Indonésia|Indonesia",
		    "1|79|5|5|6|1|Indonesia|Indonésia|Indonesia",
		    "2|79|6|5|5|1|Indonesia|Indonésia|Indonesia",
		    "3|79|5|6|5|1|Indonesia|Indonésia|Indonesia",
		    "4|79|5|5|6|1|Indonesia|Indonésia|Indonesia",
		    "5|79|6|5|5|1|Indonesia|Indonésia|Indonesia",
		    "0|80|5|4|6|1|India|Índia|India",
		    "1|80|4|6|5|1|India|Índia|India",
		    "2|80|6|4|5|1|India|Índia|India",
		    "4|80|6|5|4|1|India|Índia|India",
		    "0|81|6|5|4|1|Russia|Rússia|Rusia",
		    "1|81|5|4|6|1|Russia|Rússia|Rusia",
		    "2|81|6|4|5|1|Russia|Rússia|Rusia",
		    "4|81|6|5|4|1|Russia|Rússia|Rusia",
		    "0|82|5|5|6|1|Spanish|Espanha|España",
		    "2|82|5|6|5|1|Spanish|Espanha|España",
		    "0|83|6|5|5|1|France|Fraça|Francia",
		    "1|83|5|6|5|1|France|Fraça|Francia",
		    "2|83|5|5|6|1|France|Fraça|Francia",
		    "0|84|6|5|7|6|Futurist|Futurista|Futurista",
		    "1|84|7|6|5|7|Futurist|Futurista|Futurista",
		    "5|84|5|7|6|6|Futurist|Futurista|Futurista",
		    "0|85|5|5|5|4|Yin Yang|Yin Yang|Yin Yang",
		    "2|85|5|5|5|9|Yin Yang|Yin Yang|Yin Yang",
		    "0|86|6|4|5|1|Gift Paper|Papel Presente|Papel Regalo",
		    "1|86|5|6|4|1|Gift Paper|Papel Presente|Papel Regalo",
		    "5|86|4|6|5|1|Gift Paper|Papel Presente|Papel Regalo",
		    "0|87|5|5|4|1|Gen. Green|Gen. Verde|Gen. Verde",
		    "2|87|4|5|5|1|Gen. Green|Gen. Verde|Gen. Verde",
		    "0|88|5|6|5|1|Gen. Triangle|Gen. Triângulo|Gen. Triângulo",
		    "0|89|6|6|4|1|Yellow Cross|Cruz Amarela|Cruce Amarilla",
		    "1|89|6|7|3|9|Yellow Cross|Cruz Amarela|Cruce Amarilla",
		    "2|89|4|6|6|1|Yellow Cross|Cruz Amarela|Cruce Amarilla",
		    "3|89|6|5|4|1|Yellow Cross|Cruz Amarela|Cruce Amarilla",
		    "5|89|6|4|5|1|Yellow Cross|Cruz Amarela|Cruce Amarilla",
		    "0|90|6|7|6|5|Feels Bad Man|Feels Bad Man|Feels Bad Man",
		    "0|91|7|6|6|4|Philosoraptor|Filosoraptor|Filosoraptor",
		    "0|92|6|6|7|5|Nyan Cat|Nyan Cat|Nyan Cat",
		    "2|92|7|6|6|6|Nyan Cat|Nyan Cat|Nyan Cat",
		    "0|93|8|6|6|6|Jokur|Jokur|Jokur",
		    "0|94|6|8|6|6|Botman|Botman|Botman",
		    "0|95|8|6|6|6|Spoder Man|Spoder Man|Spoder Man",
		    "0|96|7|8|5|6|Dolan Duck|Pato Dolan|Pato Dolan",
		    "0|97|8|7|5|6|Vendetta|Vendetta|Vendetta",
		    "0|98|5|7|8|6|Doge|Doge|Doge",
		    "0|99|5|8|7|6|Pedobear|Pedobear|Pedobear",
		    "0|100|6|7|7|5|Clown|Palhaço|Payaso",
		    "0|101|7|6|7|4|Android|Android|Android",
		    "2|101|7|7|6|5|Android|Android|Android",
		    "0|102|7|5|8|6|Peace Kite|Pipa da Paz|Cometa de la Paz",
		    "1|102|6|6|7|5|Peace Kite|Pipa da Paz|Cometa de la Paz",
		    "2|102|6|7|6|6|Peace Kite|Pipa da Paz|Cometa de la Paz",
		    "5|102|7|3|8|9|Peace Kite|Pipa da Paz|Cometa de la Paz",
		    "0|103|5|5|6|1|Colored Triangles|Triângulos Coloridos|Triángulos Coloridos",
		    "4|103|5|6|5|1|Colored Triangles|Triângulos Coloridos|Triángulos Coloridos",
		    "5|103|6|7|4|9|Colored Triangles|Triângulos Coloridos|Triángulos Coloridos",
		    "0|104|6|5|4|1|Vector|Vetor|Vector",
		    "1|104|6|5|4|1|Vector|Vetor|Vector",
		    "2|104|5|6|4|5|Vector|Vetor|Vector",
		    "3|104|4|6|5|1|Vector|Vetor|Vector",
		    "4|104|4|5|6|3|Vector|Vetor|Vector",
		    "5|104|5|4|6|6|Vector|Vetor|Vector",
		    "0|105|8|7|5|6|Hero Kite|Herói|Héroe",
		    "0|106|3|8|5|9|Big Green|Verdona|Verdón",
		    "0|107|5|7|8|6|Hero Kite 2|Herói 2|Héroe 2",
		    "0|108|5|8|7|6|Iron Kite|Pipa de Ferro|Cometa de Hierro",
		    "0|109|7|5|8|6|Colored Skull|Caveira Colorida|Cráneo Colorido",
		    "0|110|8|5|7|6|Zombie Attack|Ataque Zumbi|Ataque Zombi",
		    "1|110|6|7|3|9|Zombie Attack|Ataque Zumbi|Ataque Zombi",
		    "0|111|7|6|3|9|Bullet Holes|Furos de Bala|Orificios de Balas",
		    "1|111|6|7|7|6|Bullet Holes|Furos de Bala|Orificios de Balas",
		    "5|111|7|7|6|6|Bullet Holes|Furos de Bala|Orificios de Balas",
		    "0|112|5|8|4|9|Golden|Dourada|Dorada",
		    "5|112|5|4|8|9|Golden|Dourada|Dorada",
		    "0|113|6|5|6|4|Military|Militar|Militar",
		    "1|113|6|6|5|2|Military|Militar|Militar",
		    "3|113|5|6|6|4|Military|Militar|Militar",
		    "4|113|5|7|6|9|Military|Militar|Militar",
		    "5|113|6|6|5|6|Military|Militar|Militar",
		    "1|114|5|7|7|5|Knife and Skull|Faca na Caveira|Cuchillo nel Cráneo",
		    "5|114|7|7|5|4|Knife and Skull|Faca na Caveira|Cuchillo nel Cráneo",
		    "0|115|7|6|6|5|Sparta|Sparta|Sparta",
		    "2|115|6|6|7|5|Sparta|Sparta|Sparta",
		    "0|116|4|5|6|2|Ostentation|Ostentação|Ostentación",
		    "1|116|5|6|4|4|Ostentation|Ostentação|Ostentación",
		    "2|116|6|5|4|1|Ostentation|Ostentação|Ostentación",
		    "4|116|5|4|6|3|Ostentation|Ostentação|Ostentación",
		    "5|116|4|6|5|1|Ostentation|Ostentação|Ostentación",
		    "0|117|8|7|7|6|Lots of money|Muita Grana|Mucho Dinero",
		    "1|117|7|7|8|6|Lots of money|Muita Grana|Mucho Dinero",
		    "5|117|7|8|7|3|Lots of money|Muita Grana|Mucho Dinero",
		    "0|118|6|7|8|3|PipasRio|PipasRio|CometasRio",
		    "0|119|7|8|6|5|St. George|São Jorge|San Jorge",
		    "2|119|6|7|8|3|St. George|São Jorge|San Jorge",
		    "0|120|7|6|8|5|Claws|Garras|Garras",
		    "2|120|6|8|7|6|Claws|Garras|Garras",
		    "0|121|7|8|6|6|The Woman Cat|Mulher Gato|Mujer Gato",
		    "0|122|7|7|7|6|Scream|Pânico|Scream",
		    "0|123|6|8|7|6|Harlequin|Arlequina|Arlequín",
		    "1|123|7|6|8|2|Harlequin|Arlequina|Arlequín",
		    "4|123|8|7|6|4|Harlequin|Arlequina|Arlequín",
		    "5|123|8|6|7|5|Harlequin|Arlequina|Arlequín",
		    "0|124|6|7|6|6|Retro Stamp|Estampa Retrô|Impresión Retro",
		    "1|124|6|6|7|5|Retro Stamp|Estampa Retrô|Impresión Retro",
		    "3|124|7|6|6|5|Retro Stamp|Estampa Retrô|Impresión Retro",
		    "5|124|7|7|5|6|Retro Stamp|Estampa Retrô|Impresión Retro",
		    "0|125|7|8|5|9|Skulled|Encaveirada|Cráneada",
		    "0|126|8|5|5|9|Retro Flowers|Flores Retrô|Flores Retro",
		    "0|127|4|6|5|1|Flowers|Florida|Flores",
		    "1|127|6|5|4|1|Flowers|Florida|Flores",
		    "5|127|4|5|6|3|Flowers|Florida|Flores",
		    "0|128|7|7|6|7|Animal Fury|Fúria Animal|Furia Animale",
		    "0|129|6|7|6|5|Phoenix|Fênix|Fénix",
		    "1|129|7|6|6|3|Phoenix|Fênix|Fénix",
		    "5|129|6|6|7|6|Phoenix|Fênix|Fénix",
		    "0|130|8|6|7|9|Graffiti Zombie|Grafite Zumbi|Grafito Zombi",
		    "2|130|7|6|8|5|Graffiti Zombie|Grafite Zumbi|Grafito Zombi",
		    "5|130|8|6|7|3|Graffiti Zombie|Grafite Zumbi|Grafito Zombi",
		    "0|131|6|6|7|5|Graffiti Werewolf|Grafite Lobisomem|Grafito Hombre-Lobo",
		    "0|132|5|6|5|1|Colored Vision|Visão Colorida|Vista Colorida",
		    "3|132|6|5|6|9|Colored Vision|Visão Colorida|Vista Colorida",
		    "0|133|5|7|8|7|Super Kite|Super Pipa|Super Cometa",
		    "2|133|8|7|5|7|Super Kite|Super Pipa|Super Cometa",
		    "3|133|5|8|7|7|Super Kite|Super Pipa|Super Cometa",
		    "5|133|7|5|8|7|Super Kite|Super Pipa|Super Cometa",
		    "0|134|5|5|6|1|Abstract Art|Arte Abstrata|Arte Abstracta",
		    "1|134|5|7|5|9|Abstract Art|Arte Abstrata|Arte Abstracta",
		    "0|135|7|8|7|6|Homophobic Seal|Homophobic Seal|Homophobic Seal",
		    "0|136|5|6|5|1|Wave Colors|Ondas Coloridas|Olas Coloridas",
		    "5|136|6|5|5|1|Wave Colors|Ondas Coloridas|Olas Coloridas",
		    "0|137|5|6|6|1|Blues|Azul|Azul",
		    "1|137|6|6|5|1|Blues|Azul|Azul",
		    "3|137|6|5|6|1|Blues|Azul|Azul",
		    "4|137|6|6|5|1|Blues|Azul|Azul",
		    "5|137|6|5|6|1|Blues|Azul|Azul",
		    "0|138|5|6|6|1|Japan|Japão|Japón",
		    "2|138|5|6|6|1|Japan|Japão|Japón",
		    "0|139|7|8|6|6|Graffiti Cyber|Grafite Cyber|Grafito Cyber",
		    "0|140|8|7|4|9|Graffiti G Monster|Grafite Monstro G|Grafito Monstruo G",
		    "0|141|6|7|8|5|Graffiti Woman|Grafite Mulher|Grafito Mujer",
		    "0|142|8|6|7|5|Graffiti Guys|Grafite Carinhas|Grafito Caras",
		    "0|143|7|7|8|6|Lion|leão|León",
		    "2|143|7|8|7|6|Lion|leão|León",
		    "4|143|8|7|7|6|Lion|leão|León",
		    "0|144|6|5|9|5|Graffiti Clown|Grafite Palhaço|Grafito Payaso",
		    "5|144|5|9|3|9|Graffiti Clown|Grafite Palhaço|Grafito Payaso",
		    "0|145|5|6|9|6|Graffiti Drawings|Grafite Desenhos|Grafito Dibujos",
		    "1|145|9|6|5|5|Graffiti Drawings|Grafite Desenhos|Grafito Dibujos",
		    "5|145|9|5|6|6|Graffiti Drawings|Grafite Desenhos|Grafito Dibujos",
		    "0|146|6|9|5|9|Graffiti Skull|Grafite Caveira|Grafito Cráneo",
		    "1|146|6|8|7|6|Graffiti Skull|Grafite Caveira|Grafito Cráneo",
		    "4|146|8|7|6|5|Graffiti Skull|Grafite Caveira|Grafito Cráneo",
		    "0|147|7|6|8|4|Graffiti Monster|Grafite Monstro|Grafito Monstruo"});
	}
	/// <summary>
	/// Builds one Kite from fields that have already been parsed and returns it; it stores nothing
	/// on this component. The price is derived from the three stats and the rarity, and the texture
	/// placement is chosen by model index. Callers such as FillUpKiteData decide where the result
	/// is kept.
	/// </summary>
	public virtual Kite NewKite(int model, int texture, float velocity, float cutPower, float resistence, int rarity, string name, string nome, string nombre) {
		 Kite novaPipa = new Kite();
		novaPipa.modelIndex = model;
		novaPipa.textureIndex = texture;
		novaPipa.velocity = velocity;
		novaPipa.cutPower = cutPower;
		novaPipa.resistence = resistence;
		novaPipa.rarity = rarity;
		novaPipa.name = name;
		novaPipa.nome = nome;
		novaPipa.nombre = nombre;
		// Worked examples: the 'Recycled' entry has stats 3, 4 and 6 with rarity 0, so its price
		// is 13. The model 5 'Brazil' entry has 5, 6 and 5 with rarity 9, so its price is
		// (5+6+5)*2 = 32. Any rarity other than exactly 9 gives the plain sum.
		if (novaPipa.rarity == 9) novaPipa.price = (velocity + cutPower + resistence) * 2; else novaPipa.price = velocity + cutPower + resistence;
		// Only model indexes 0 to 5 set matTiling and matOffset. Any other model leaves both
		// fields as the Kite type initialises them, and no error is raised.
		switch (model) {
		    case 0:
		        // Model 0 scales the texture by 1.7 horizontally and shifts it by -0.36 along that
		        // axis, leaving the vertical axis untouched.
		        novaPipa.matTiling = new UnityEngine.Vector2(1.7f, 1f);
		        novaPipa.matOffset = new UnityEngine.Vector2(-0.36f, 0f);
		        break;
		    
		    case 1:
		        // Models 1, 3 and 4 all keep a 1 by 1 tiling and differ only in offset. Model 1
		        // uses no offset at all.
		        novaPipa.matTiling = new UnityEngine.Vector2(1f, 1f);
		        novaPipa.matOffset = new UnityEngine.Vector2(0f, 0f);
		        break;
		    
		    case 2:
		        // Model 2 is the only model with unequal tiling on the two axes, 2.57 by 1.3, and
		        // it is offset on both axes.
		        novaPipa.matTiling = new UnityEngine.Vector2(2.57f, 1.3f);
		        novaPipa.matOffset = new UnityEngine.Vector2(-0.78f, -0.3f);
		        break;
		    
		    case 3:
		        novaPipa.matTiling = new UnityEngine.Vector2(1f, 1f);
		        novaPipa.matOffset = new UnityEngine.Vector2(-0.01f, -0.06f);
		        break;
		    
		    case 4:
		        novaPipa.matTiling = new UnityEngine.Vector2(1f, 1f);
		        novaPipa.matOffset = new UnityEngine.Vector2(-0.03f, -0.08f);
		        break;
		    
		    case 5:
		        // Model 5 is the only model with tiling below 1, at 0.8 on both axes, and the only
		        // one with a positive offset.
		        novaPipa.matTiling = new UnityEngine.Vector2(0.8f, 0.8f);
		        novaPipa.matOffset = new UnityEngine.Vector2(0.1f, 0f);
		        break;
		    
		}
		return novaPipa;
	}
	/// <summary>
	/// Rebuilds kiteArray and both counts from scratch, so running it again does not duplicate the
	/// catalogue. It walks kiteList in order, parses each entry and appends the Kite that NewKite
	/// returns.
	/// </summary>
	private void FillUpKiteData() {
		// A new array and new zeroed counts are created on each run, so Kite objects from an
		// earlier run are dropped rather than reused.
		this.kiteArray = new UnityScript.Lang.Array();
		this.powTest = new int[10];
		this.resTest = new int[10];
		string kiteLine;
		string[] kiteData;
		int model;
		int texture;
		float velocity;
		float cutPower;
		float resistence;
		int rarity;
		string nameENG;
		string namePT;
		string nameESP;
		// The UnityScript runtime enumerator is used because kiteList is a UnityScript Array
		// holding plain objects rather than typed strings.
		System.Collections.IEnumerator kiteEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.kiteList);
		while (kiteEnumerator.MoveNext()) {
		    object item = kiteEnumerator.Current;
		    // Entries that are not already strings are coerced to string by the Boo runtime before
		    // they are split. Every entry set in the constructor is a string literal.
		    if (!(item is string)) item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(string));
		    kiteLine = (string)item;
		    // StringSplitOptions.None keeps empty fields, so field positions never shift. An entry
		    // needs at least nine fields, or reading kiteData[8] throws IndexOutOfRangeException.
		    // Any fields after the ninth are ignored.
		    kiteData = kiteLine.Split(new string[] {"|"}, System.StringSplitOptions.None);
		    UnityScript.Lang.UnityRuntimeServices.Update(kiteEnumerator, kiteLine);
		    // int.Parse and float.Parse throw FormatException on text that is not numeric. That
		    // exception leaves the loop and Awake, and kiteArray keeps only the entries parsed
		    // before the bad one. The stats are whole numbers, so float.Parse reads them the same
		    // under any culture's decimal separator.
		    model = int.Parse(kiteData[0]);
		    texture = int.Parse(kiteData[1]);
		    velocity = float.Parse(kiteData[2]);
		    cutPower = float.Parse(kiteData[3]);
		    resistence = float.Parse(kiteData[4]);
		    rarity = int.Parse(kiteData[5]);
		    // The names are taken exactly as written, including accents. They can differ between
		    // models of one texture: texture 25 is 'Little Zombie' under models 0 and 2 but
		    // 'NoBrain' under model 5.
		    nameENG = kiteData[6];
		    namePT = kiteData[7];
		    nameESP = kiteData[8];
		    // NewKite is called once per entry, so the order and count of kiteArray follow
		    // kiteList exactly. Entries that repeat a name still each become a separate Kite.
		    this.kiteArray.Add(this.NewKite(model, texture, velocity, cutPower, resistence, rarity, nameENG, namePT, nameESP));
		    // The stats are truncated to int for indexing: cut power 7 adds one to powTest[7], and
		    // resistance 5 adds one to resTest[5]. A value of 10 or more, or a negative one, would
		    // throw IndexOutOfRangeException because the counts have ten slots.
		    this.powTest[(int)cutPower]++;
		    this.resTest[(int)resistence]++;
		}
	}
	/// <summary>
	/// Unity calls this once when the component loads. The catalogue is built first. The six text
	/// arrays are then assigned, replacing any values set in the Inspector.
	/// </summary>
	public virtual void Awake() {
		this.FillUpKiteData();
		// Index 31 holds the tip prefix, which matches element 0 of Tips. Indexes 24 to 27 are the
		// cut combo labels in rising order: direct, double, triple and multi.
		this.langENG = new string[] {"Player Name", "Your best time", "Score on Battle Mode:", "RANKING", "TIME", "BATTLE", "TIME MODE", "BATTLE MODE", "Cut the indicated number of kites\nas fast as possible to unlock new\nStages and the BATTLE mode!", "See how many kites you can cut\nwithout getting cut! See how many\nkites you can grab!", "PLAY", "BATTLE", "TIME", "HOW TO PLAY", "Tap continuously to\nmove your kite (dive)\nTip: Use your thumb", "Or you can tap on the screen corners\nto move the kite (dive)\nTip: Use your thumb", "Slide up and down and keep holding\nfor fast ascent/descent", "To cut a kite, keep your\ncutting area near\nthe other kites'", "Beware the red lines!\nRun from these kites\nto avoid beeing cut", "To catch a kite that has been cut\nfly over it with your cutting area\nthen tap it!", "RARE", "Do you really want to Quit?", "Quit", "Cancel", "DIRECT CUT", "DOUBLE CUT", "TRIPLE CUT", "MULTI CUT", "CUTTED!", "STAGE COMPLETE!", "KITES CUTTED", "Tip> ", "SELECT", "BUY", "SELL"};
		this.langPT = new string[] {"Nome do Jogador", "Seu Melhor Tempo", "Recorde no modo Batalha:", "MELHORES", "TEMPO", "BATALHA", "LUTA POR TEMPO", "BATALHA DE PIPAS", "Corte o número indicado de pipas\nno menor tempo possível para desbloquear\nnovas fases e o modo BATALHA!", "Veja quantas pipas você consegue cortar\nsem ser cortado! Fique com todas aquelas que\nconseguir pegar!", "JOGAR", "BATALHA", "TEMPO", "TUTORIAL", "Toque nos lados da tela para\nmover a pipa (dibicar)\nDica: Use seu polegar", "Ou se preferir, toque nos cantos da tela\npara mover a pipa (dibicar)\nDica: Use seu polegar", "Deslize o dedo para baixo ou para cima\ne continue segurando (retão/puxão)", "Para cortar uma pipa, mantenha sua\nárea de corte próxima à área\nda outra pipa", "Cuidado com as linhas vermelhas!\nFuja dessas pipas para\nnão ser cortado", "Para apanhar uma pipa cortada (aparar)\npasse com a área de corte sobre ela\ne toque na pipa para pegar", "RARA", "Você deseja sair?", "Sair", "Cancelar", "RELO DIRETO", "RELO DUPLO", "RELO TRIPLO", "NAVALHA", "CORTADO!", "FASE COMPLETA!", "PIPAS CORTADAS", "Dica> ", "SELECIONAR", "COMPRAR", "VENDER"};
		this.langESP = new string[] {"Nombre del jugador", "Tu mejor tiempo", "Record en el modo batalla:", "MEJORES", "TIEMPO", "BATALLA", "LUCHA POR TIEMPO", "BATALLA DE COMETAS", "Corte el número indicado de cometas\nen el menor tiempo posible para desbloquear\nnuevos escenarios y el modo de batalla!", "Mira cuántos cometas puedes cortar\nsin que te corten! Guarde todas\nlas que obtener!", "JUGAR", "BATALLA", "TIEMPO", "INSTRUCCIONES", "Toque las esquinas para\nmover las cometas\nConsejo: Utilice tu pulgar", "O si lo prefiere, toque las esquinas de la pantalla para mover la cometa Consejo: Utilice tu pulgar", "Deslice tu dedo abajo o arriba y sigue prensando (volar arriba/abajo)", "Para cortar una cometa, contenga la área de curte de tu cometa a la área de corte de la otra", "Tenga cuidado con las líneas rojas! Escape de estas cometas para no ser cortado", "Para agarrar una cometa cortada passe a la zona de corte encima de ella y toca la cometa para agarrar", "RARO", "¿Quieres salir?", "Salir", "Cancelar", "CORTE RECTO", "CORTE DOBLE", "CORTE TRIPLE", "NAVAJA", "CORTADO!", "FASE COMPLETA!", "COMETAS CORTADAS", "Consejo> ", "SELECCIÓN", "COMPRA", "VENTA"};
		// Tips, Dicas and Consejos must stay the same length, 12 each, for one index to be valid
		// in all three. Element 0 of each is the label shown before a tip rather than a tip
		// itself.
		this.Tips = new string[] {"Tips> ", "Watch a small video and get some rare kites or coins!", "Some kites are exclusive to some stages, unlock them all!", "Need help on how to play? Touch the (?) button in the main menu", "Fly up or dive, get speed and cut the other kites like a razor!", "Cut a lot of kites? You can sell them and buy better ones", "Cut and grab kites to unlock them at the store", "Rare kites can't be bought", "Like our game? Give us a 5 star rating, it's real quick!", "Like our Facebook page and share with friends!", "Don't you have enough coins? Sell your kites to get more!", "Pay attention to the Special Events, they give you great prizes!"};
		this.Dicas = new string[] {"Dica> ", "Assista a um pequeno vídeo e ganhe pipas raras ou moedas!", "Algumas pipas só aparecem em determinados cenários, desbloqueie todos!", "Dúvidas de como jogar? Toque no botão (?) no menu principal", "Faça o Retão ou Puxão, ganhe velocidade e corte as outras pipas como uma navalha!", "Aparou muitas pipas? Você pode vendê-las e comprar outras melhores", "Corte e apare as pipas para desbloqueá-las na loja", "Pipas raras não podem ser compradas na loja", "Gostou do jogo? Nos dê 5 estrelas, é rapidinho!", "Curta nossa página no facebook e compartilhe com os amigos!", "Poucas Moedas? Venda as pipas que você pegou e ganhe moedas!", "Fique ligado nos Eventos Especiais, eles dão ótimos prêmios!"};
		this.Consejos = new string[] {"Consejos> ", "Vea un video corto y gane monedas o cometas raras!", "Algunas cometas aparecen sólo en ciertos escenarios, desbloquee todas!", "Dudas de cómo jugar? Toque en el botón (?) en el menú principal", "Vuela arriba o abajo com tu cometa para ganar velocidad y recortar otras cometas como una navaja!", "Ha cortado muchas cometas? Usted puede vender y comprar otras mejores", "Corte y agarre las cometas para desbloquearlas en la tienda", "Cometas raras no pueden ser compradas", "¿Te ha gustado el juego? Danos 5 estrellas, és rápido!", "Haz clic en 'Me Gusta' en nuestra página del facebook y compartilla con tu amigos!", "¿No tienes suficientes monedas? Venda sus cometas y gane más!", "Pon atención en los eventos especiales, ellos te dan grandes premios!"};
	}
	public virtual void Main() {
	}
}
