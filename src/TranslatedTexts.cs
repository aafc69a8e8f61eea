/*
 * Holds the game's on-screen text for menus, modes, tutorial, event and online screens as public
 * string fields, filled once by the constructor for a single language. The constructor compares
 * its argument with "English", "Portuguese" and "Spanish" in an if/else-if chain, so exactly one
 * block of assignments runs, or none. Strings are stored ready to show, with "\n" line breaks
 * placed to suit each language's wording, so the three versions often break at different points.
 * Some fields are fragments whose quotes, colons or trailing spaces only read correctly when other
 * text is placed beside them.
 */
using UnityEngine;

[System.Serializable]
public class TranslatedTexts
{
	/// <summary>
	/// Like every field here, this is a string that starts out null and stays null unless the
	/// constructor's matching branch assigns it.
	/// </summary>
	public string txtLoading;
	public string playerName;
	/// <summary>
	/// Each branch ends this text with an ellipsis, for example "Input your name...".
	/// </summary>
	public string txtInputHold;

	//Kites menu
	public string btSelect;
	/// <summary>
	/// The labels in this group are upper case in all three languages, for example "BUY",
	/// "COMPRAR", "VENDER".
	/// </summary>
	public string btBuy;
	public string btSell;
	public string txtRare;

	//Modes
	public string txtFirstChose;
	/// <summary>
	/// The mode button labels are matched by descrTime, descrBattle and descrEvent. Every branch
	/// splits the first two descriptions into two lines with "\n" but leaves descrEvent on one
	/// line.
	/// </summary>
	public string btTime;
	public string btBattle;
	public string btEvent;
	public string descrTime;
	public string descrBattle;
	public string descrEvent;
	public string ranking;
	public string time; //Ranking mode text

	public string txtBattle; //Game text on battle mode
	/// <summary>
	/// btFirstLevel is one word in English ("Unlock") but a longer phrase in Portuguese and
	/// Spanish, so anything showing it has to fit the longer text.
	/// </summary>
	public string btBuyLevel;
	public string btBuyLevelDescr; //Button to purchase level
	public string btFirstLevel; //Button for unlock the first level for free
	public string btPopupOK;
	public string btPopupCancel; //Popups buttons adnswers
	public string descrLevelPurchase; //Aksing for level purchase
	public string descrLevelChose; //Aksing for start in a desired level
	/// <summary>
	/// The Spanish text runs over three lines (two "\n"), while the English and Portuguese versions
	/// use two lines.
	/// </summary>
	public string descrEventPopup;
	public string txtFailRankingConnection; //Ranking fail to connect

	//Other status
	public string txtNextevent;
	/// <summary>
	/// This label and txtNextevent end with a colon only in the Spanish branch, for example "Evento
	/// termina en:". The English and Portuguese texts have no trailing punctuation.
	/// </summary>
	public string txtEventOn;

	//Game
	public string txtStageComplete;
	/// <summary>
	/// In English this label and txtCut differ only by the trailing "!". The Spanish pair differs
	/// in wording ("CORTE" against "CORTADO!").
	/// </summary>
	public string txtDirectCut;
	public string txtCut;
	public string txtDoubleCut;
	public string txtTripleCut;
	/// <summary>
	/// Portuguese and Spanish use a single word here ("NAVALHA", "NAVAJA") where English uses a
	/// two-word phrase.
	/// </summary>
	public string txtMultiCut;
	public string txtKitesCutted;
	/// <summary>
	/// Every branch ends this with "&gt; " including a trailing space, so text placed right after
	/// it reads as "Tip&gt; text".
	/// </summary>
	public string txtTip;

	//Quit
	public string quitMensage;
	/// <summary>
	/// In each language txtCancel holds the same word as btPopupCancel ("Cancel" or "Cancelar").
	/// </summary>
	public string txtQuit;
	public string txtCancel;

	//Tutorial
	public string tutorialTitle;
	public string tutorialScreen1;
	/// <summary>
	/// Every assigned tutorialScreen caption contains at least one "\n", so each shows as several
	/// lines.
	/// </summary>
	public string tutorialScreen2;
	public string tutorialScreen3;
	public string tutorialScreen4;
	public string tutorialScreen5;
	public string tutorialScreen6;

	public string tutorialGreeting;
	public string tutorialIntro;
	public string tutorialStep1;
	public string tutorialStep2;
	public string tutorialStep3;
	public string tutorialStep4;
	public string tutorialStep5;
	public string tutorialGotCut;
	public string tutorialStep6;
	public string tutorialStep7;
	public string tutorialStep8;
	public string tutorialKiteFell;
	public string tutorialEnd;
	
	//Event menu
	public string txtHaveNoKiteToPlay;

	//End Event
	public string txtEventLostAllKitesTitle;
	public string txtEventLostAllKitesDescr;
	/// <summary>
	/// A two-line question in every language, answered with the words held in btYes and btNo.
	/// </summary>
	public string txtDoYouWantToContinue;
	public string btYes;
	public string btNo;
	/// <summary>
	/// The Spanish branch gives this the same text as txtEventLostAllKitesTitle ("Fin de juego").
	/// </summary>
	public string eventOver;
	public string prizesTitle;

	//Update Warning
	public string txtPromo;
	/// <summary>
	/// Unlike txtHaveNoKiteToPlay, which every branch breaks with "\n", this message has no line
	/// break in any language.
	/// </summary>
	public string txtHaveNoKiteToPlayOnline;

	/// <summary>
	/// Split over two lines in every language, for example "Try\nAgain" and "Inténtalo\nde nuevo".
	/// </summary>
	public string btTryAgain;
	
	//Online
	public string txtTryingConnection;
	public string txtConnectionFailed;
	public string txtConnect;
	public string txtChooseServer;
	/// <summary>
	/// The region names are display text only and are translated per language, for example "Brasil"
	/// in both Portuguese and Spanish.
	/// </summary>
	public string serverBrazil;
	public string serverUsWest;
	public string serverUsEast;
	public string serverCanada;
	public string serverEurope;
	public string serverAsia;
	public string serverAustralia;
	public string serverJapan;
	public string txtDisconnect;
	public string txtSelectKite;
	
	public string btStart;
	public string btCreate;
	public string btJoin;
	/// <summary>
	/// Hint text for the room name input. Unlike txtInputHold, it has no ellipsis.
	/// </summary>
	public string roomNameHold;
	
	/// <summary>
	/// Each match type has a title and a description. Only descrCustomMatch is split with "\n" in
	/// every language, and descrQuickMatch stays on one line.
	/// </summary>
	public string txtQuickMatch;
	public string descrQuickMatch;
	
	public string txtCustomMatch;
	public string descrCustomMatch;

	public string txtContinueAnotherKite;
	/// <summary>
	/// Two lines in every language, for example "Don't have\nmore kites".
	/// </summary>
	public string onlineGameOver;

	public string txtWinner;
	public string txtChamp; //Won
	public string txtNextMatch;
	/// <summary>
	/// Two lines ending with an ellipsis in all three branches.
	/// </summary>
	public string txtWaitingNewMatch;
	/// <summary>
	/// This fragment ends with an opening single quote. roomDoesntExist, roomAlreadyExist and
	/// roomIsFull each begin with the closing quote and end with a period, so a room name goes
	/// between this text and one of them.
	/// </summary>
	public string txtTheRoom;
	public string roomDoesntExist;
	public string roomAlreadyExist;
	public string roomIsFull;
	/// <summary>
	/// A complete sentence on its own, because it needs no room name between quotes.
	/// </summary>
	public string roomUnnamed;
	/// <summary>
	/// Every branch ends this with a colon and no trailing space, for example "Score on Battle
	/// Mode:".
	/// </summary>
	public string mode;
	public string play;

	
	/// <summary>
	/// Fills the fields from the language name passed in. Matching uses string ==, so it is exact
	/// and case-sensitive: "english" or null matches no branch, no exception is raised, and every
	/// field stays null.
	/// </summary>
	public TranslatedTexts (string language)
	{
		// English is tested first. Because the chain is if/else-if, a match here skips the
		// Portuguese and Spanish blocks entirely.
		if (language == "English") {
			// Ends with an ellipsis, as the Portuguese and Spanish loading texts do.
			txtLoading = "Loading...";
			playerName = "Player's Name";
			txtInputHold = "Input your name...";
			btSelect = "SELECT";
			btBuy = "BUY";
			btSell = "SELL";
			txtRare = "RARE";
			txtFirstChose = "Choose where you want to start";
			btTime = "TIME MODE";
			btBattle = "BATTLE MODE";
			descrTime = "Cut the indicated number of kites\nas fast as possible";
			descrBattle = "See how many kites you can cut\nwithout being cutted!";
			descrEvent = "Win the match and get prizes";
			ranking = "RANKING";
			time = "TIME";
			txtBattle = "BATTLE";
			btBuyLevel = "Unlock Level";
			btBuyLevelDescr = "Each Level has unique kites";
			btFirstLevel = "Unlock";
			btPopupOK = "OK";
			btPopupCancel = "Cancel";
			descrLevelPurchase = "Are you sure you want\nto buy it?";
			descrLevelChose = "Are you sure want to start\nin this level?";
			btEvent = "SPECIAL EVENT";
			descrEventPopup = "You can pay or use tickets to\nplay this mode";
			txtNextevent = "Next Event";
			txtEventOn = "Event's End";
			txtFailRankingConnection = "Connection fail";

			txtStageComplete = "STAGE COMPLETE!"; 
			txtDirectCut = "CUT";
			txtCut = "CUT!";
			txtDoubleCut = "DOUBLE CUT";
			txtTripleCut = "TRIPLE CUT";
			txtMultiCut = "MULTI CUT";
			txtKitesCutted = "KITES CUTTED";
			txtTip = "Tip> ";
			quitMensage = "Do you really\nwant to Quit?";
			txtQuit = "Quit";
			txtCancel = "Cancel";
			tutorialTitle = "HOW TO PLAY";
			
			tutorialScreen2 = "Tap on the screen corners to move\nthe kite (dive)\nTip: Use your thumb";
			tutorialScreen3 = "Slide up and down and keep holding\nfor fast ascent/descent";
			tutorialScreen4 = "To cut a kite, keep your cutting area near\nthe other kites'";
			tutorialScreen5 = "Beware the red lines!\nRun from these kites to avoid beeing cut";
			tutorialScreen6 = "To catch a kite that has been cut\nfly over it with your cutting area\nthen tap it!";
			
			// The tutorial sequence stores one sentence per field. In this branch only
			// tutorialStep5 contains a "\n".
			tutorialGreeting = "Hi there, this is Real Kite";
			tutorialIntro = "Let's learn how to play it";
			tutorialStep1 = "First, try moving your kite to the right, touching on the right side of the screen";
			tutorialStep2 = "Nice! Now try moving the kite left, touching on the left side this time";
			tutorialStep3 = "Easy, don't you think? Let's try another moves. Slide up and hold to go up fast";
			tutorialStep4 = "You can slide down and hold too in order to dive!";
			tutorialStep5 = "Now that you've learned how to fly, Keep your line's cut area\nclose to the other kite's cut area to cut it";			
			tutorialGotCut = "Lets try again, run away as far as you can!";
			tutorialStep6 = "Quickly! The kite is falling! Pass your line's cut area over the other kite's tail before it falls";
			tutorialStep7 = "Great! Now touch the kite to grab it for yourself";
			tutorialStep8 = "Great! Now touch the kite to grab it for yourself";
			tutorialKiteFell = "You've missed the kite, but don't worry, lets try again";
			tutorialEnd = "Now that you know how to play the game, go around the world and collect all the kite as you can!";
			
			txtHaveNoKiteToPlay = "You need to have at least one\nkite to play this mode";
			
			txtEventLostAllKitesTitle = "Game Over";
			txtEventLostAllKitesDescr = "You have no more kites to continue.";
			txtDoYouWantToContinue = "Do you want to continue with\nanother kite?";
			btYes = "Yes";
			btNo = "No";
			eventOver = "Event's Over";
			prizesTitle = "Prizes!";
			txtPromo = "Thank you for updating from Real Kite 1.0.\nWe have some gifts for you.";
			
			txtHaveNoKiteToPlayOnline = "You need to have at least one kite to play online";
			
			btTryAgain = "Try\nAgain";	
			
			//Online
			txtTryingConnection = "Testing connection...";
			txtConnectionFailed = "Connection failed";
			txtConnect = "Connect";
			txtChooseServer = "Select your area";
			serverBrazil = "Brazil";
			serverUsWest = "US West";
			serverUsEast = "US East";
			serverCanada = "Canada";
			serverEurope = "Europe";
			serverAsia = "Asia";
			serverAustralia = "Australia";
			serverJapan = "Japan";
			txtDisconnect = "You've been disconnected";
			txtSelectKite = "Select your kite";
			
			btStart = "Start";
			btCreate = "Create";
			btJoin = "Join";
			roomNameHold = "Room name";
			
			txtQuickMatch = "Quick Match";
			descrQuickMatch = "Click and play!";
			
			txtCustomMatch = "Custom Match";
			descrCustomMatch = "Create a room to play with\nyour friends!";
			
			txtContinueAnotherKite = "Continue?";
			onlineGameOver = "Don't have\nmore kites";
			
			txtChamp = "Rules!";
			txtWinner = "Champion";
			txtNextMatch = "Next Match";
			txtWaitingNewMatch = "Waiting for a\nnew match...";
			
			// Worked example: "The Room '" + "Lobby" + "' is full." gives "The Room 'Lobby' is
			// full.", with the quotes closing around the name.
			txtTheRoom = "The Room '";
				roomDoesntExist = "' doesn't exist.";
				roomAlreadyExist = "' already exist.";
				roomIsFull = "' is full.";
				roomUnnamed = "The room has no name.";
			
			mode = "Score on Battle Mode:";
			play = "PLAY";
		}

		else if (language == "Portuguese") {
			// Reached only when the language is not "English". This block assigns the same fields
			// as the English block, in the same order.
			txtLoading = "Carregando...";
			playerName = "Nome do Jogador";
			txtInputHold = "Coloque seu nome...";
			btSelect = "SELECIONAR";
			btBuy = "COMPRAR";
			btSell = "VENDER";
			txtRare = "RARA";
			txtFirstChose = "Escolha onde quer começar";
			btTime = "LUTA POR TEMPO";
			btBattle = "BATALHA DE PIPAS";
			descrTime = "Corte o número indicado de pipas\nno menor tempo possível";
			descrBattle = "Veja quantas pipas você consegue\ncortar sem ser cortado!";
			descrEvent = "Vença e ganhe prêmios";
			ranking = "MELHORES";
			time = "TEMPO";
			txtBattle = "BATALHA";
			btBuyLevel = "Comprar Cenário";
			btBuyLevelDescr = "Cada cenário possui pipas exclusivas";
			btFirstLevel = "Desbloquear este Cenário";
			btPopupOK = "OK";
			btPopupCancel = "Cancelar";
			descrLevelPurchase = "Tem certeza que quer\ncomprar esse Cenário?";
			descrLevelChose = "Tem certeza que quer começar\npor esse Cenário?";
			btEvent = "EVENTO ESPECIAL";
			descrEventPopup = "Entrar no evento usando\nTickets ou Moedas?";
			txtNextevent = "Próximo Evento";
			txtEventOn = "Fim do Evento";
			txtFailRankingConnection = "Falha na conexão";

			txtStageComplete = "FASE COMPLETA!"; 
			txtDirectCut = "RELO";
			txtCut = "RELO!";
			txtDoubleCut = "RELO DUPLO";
			txtTripleCut = "RELO TRIPLO";
			// A single word here, where English uses "MULTI CUT".
			txtMultiCut = "NAVALHA";
			txtKitesCutted = "PIPAS CORTADAS";
			txtTip = "Dica> ";
			quitMensage = "Tem certeza que\ndeseja sair?";
			txtQuit = "Sair";
			txtCancel = "Cancelar";
			tutorialTitle = "TUTORIAL";
			
			tutorialScreen2 = "Toque nos cantos da tela\npara mover a pipa (dibicar)\nDica: Use seu polegar";
			tutorialScreen3 = "Deslize o dedo para baixo ou para cima\ne continue segurando (retão/puxão)";
			tutorialScreen4 = "Para cortar uma pipa, mantenha sua\nárea de corte próxima à área\nda outra pipa";
			tutorialScreen5 = "Cuidado com as linhas vermelhas!\nFuja dessas pipas para\nnão ser cortado";
			tutorialScreen6 = "Para apanhar uma pipa cortada (aparar)\npasse com a área de corte sobre ela\ne toque na pipa para pegar";
			
			tutorialGreeting = "E ai galera, esse é o Real Kite";
			tutorialIntro = "Vamos aprender como jogar";
			tutorialStep1 = "Primeiramente, tente mover a pipa pra direta, tocando no canto direito da tela";
			tutorialStep2 = "Boa! Agora tente mover pra esquerda, tocando no canto esquerdo da tela";
			tutorialStep3 = "Fácil, não acha? Vamos tentar outros movimentos. Deslize pra cima e mantenha pressionado para subir rápido";
			tutorialStep4 = "Você pode deslizar pra baixo e manter pressionado também e sua pipa irá mergulhar";
			// Unlike the Spanish tutorialStep5, this text contains a "\n", which puts the second
			// sentence on its own line.
			tutorialStep5 = "Agora que aprendeu como empinar, Mantenha a sua mira perto\nperto da mira inimiga para iniciar o corte";
			tutorialGotCut = "Vamos tentar outra vez, corra dela o mais longe que puder";
			tutorialStep6 = "Rápido! A pipa esta caindo! Passe a mira sobre a rabiola e apare ela!";
			tutorialStep7 = "Boa! Toque nela para pegá-la pra você.";
			tutorialStep8 = "Boa! Toque nela para pegá-la pra você.";
			tutorialKiteFell = "Você perdeu a pipa, mas não se preocupe, tente aparar de novo";
			tutorialEnd = "Agora que sabe como jogar, viaje o mundo e apare todas as pipas que conseguir";
			
			txtHaveNoKiteToPlay = "Você precisa ter pelo menos\numa pipa para entrar no evento";
			
			txtEventLostAllKitesTitle = "Perdeu playboy";
			txtEventLostAllKitesDescr = "Você não tem mais pipas para continuar.";
			txtDoYouWantToContinue = "Você quer continuar com\noutra pipa?";
			btYes = "Sim";
			btNo = "Não";
			eventOver = "Fim de jogo";
			prizesTitle = "Prêmios!";
			txtPromo = "Obrigado por atualizar seu game da versão 1.0.\nNós temos alguns presentes para você.";

			txtHaveNoKiteToPlayOnline = "Você precisa ter pelo menos uma pipa para jogar online";

			btTryAgain = "Tentar\nNovamente";

			//Online
			txtTryingConnection = "Testando conexão...";
			txtConnectionFailed = "Falha de conexão";
			txtConnect = "Conectar";
			txtChooseServer = "Escolha sua região";
			serverBrazil = "Brasil";
			serverUsWest = "EUA Oeste";
			serverUsEast = "EUA Leste";
			serverCanada = "Canadá";
			serverEurope = "Europa";
			serverAsia = "Ásia";
			serverAustralia = "Austrália";
			serverJapan = "Japão";
			txtDisconnect = "Você foi desconectado";
			txtSelectKite = "Selecione sua pipa";
			
			btStart = "Jogar";
			btCreate = "Criar";
			btJoin = "Entrar";
			roomNameHold = "Nome da sala";
			
			txtQuickMatch = "Jogo Aberto";
			descrQuickMatch = "Clique e comece a jogar!";
			
			txtCustomMatch = "Jogo Privado";
			descrCustomMatch = "Crie uma sala e jogue com\nseus amigos!";

			txtContinueAnotherKite = "Continuar?";
			onlineGameOver = "Suas pipas\nacabaram";

			txtChamp = "Ganhou!";
			txtWinner = "Campeão";
			txtNextMatch = "Próxima partida";
			txtWaitingNewMatch = "Esperando nova\npartida...";
			
			// Same quote layout as the English fragments, so "A sala '" + "Lobby" + "' está
			// cheia." gives "A sala 'Lobby' está cheia.".
			txtTheRoom = "A sala '";
				roomDoesntExist = "' não existe.";
				roomAlreadyExist = "' já existe.";
				roomIsFull = "' está cheia.";
				roomUnnamed = "A sala não tem um nome.";
			
			mode = "Recorde no modo Batalha:";
			play = "JOGAR";
		}
		
		else if (language == "Spanish") {
			// Runs only when neither earlier comparison matched. Any language string outside the
			// three names leaves the object with all fields null.
			txtLoading = "Cargando...";
			playerName = "Nombre del jugador";
			txtInputHold = "introduzca su nombre...";
			btSelect = "SELECCIÓN";
			btBuy = "COMPRAR";
			btSell = "VENDER";
			txtRare = "RARO";
			txtFirstChose = "Elija dónde empezar";
			btTime = "LUCHA POR TIEMPO";
			btBattle = "BATALLA DE COMETAS";
			descrTime = "Corte el número indicado de cometas\nen el menor tiempo posible";
			descrBattle = "Vea cuántos cometas puedes cortar\nsin que te corten!";
			descrEvent = "Gana la partida y consegua premios";
			ranking = "MEJORES";
			time = "TIEMPO";
			txtBattle = "BATALLA";
			btBuyLevel = "Comprar Escenario";
			btBuyLevelDescr = "Cada escenario tiene cometas únicas";
			btFirstLevel = "Desbloquear ese Escenario";
			btPopupOK = "OK";
			btPopupCancel = "Cancelar";
			descrLevelPurchase = "¿Seguro que deseas\ncomprar ese escenario?";
			descrLevelChose = "¿Seguro que deseas empezar\npor este escenario?";
			btEvent = "EVENTO ESPECIAL";
			descrEventPopup = "Usted puede pagar o utilizar\nsus tickers para ingressar\nen este evento";
			// This text ends with a colon, unlike the English "Next Event" and the Portuguese
			// "Próximo Evento".
			txtNextevent = "Proximo evento en:";
			txtEventOn = "Evento termina en:";
			txtFailRankingConnection = "Error de conexión";

			txtStageComplete = "ETAPA COMPLETA!"; 
			txtDirectCut = "CORTE";
			txtCut = "CORTADO!";
			txtDoubleCut = "CORTE DOBLE";
			txtTripleCut = "CORTE TRIPLE";
			txtMultiCut = "NAVAJA";
			txtKitesCutted = "COMETAS CORTADAS";
			txtTip = "Consejo> ";
			quitMensage = "¿Quieres salir?";
			txtQuit = "Salir";
			txtCancel = "Cancelar";
			tutorialTitle = "INSTRUCCIONES";
			
			tutorialScreen2 = "Toque las esquinas de la pantalla\npara mover la cometa\nConsejo: Utilice tu pulgar";
			tutorialScreen3 = "Deslice tu dedo abajo o arriba\ny sigue prensando (volar arriba/abajo)";
			tutorialScreen4 = "Para cortar una cometa,\ncontenga la área de curte de tu cometa\na la área de corte de la otra";
			tutorialScreen5 = "Tenga cuidado con las líneas rojas!\nEscape de estas cometas para\nno ser cortado";
			tutorialScreen6 = "Para agarrar una cometa cortada passe\na la zona de corte encima de ella y\ntoca la cometa para agarrar";
			
			//Tutorial
			tutorialGreeting = "Holla chicos, esto es el Real Kite";
			tutorialIntro = "Vamos a aprender cómo jugar";
			tutorialStep1 = "En primer lugar, trate de mover la cometa para la derecha, tocando la derecha de la pantalla";
			tutorialStep2 = "Bueno! Ahora intenta mover a la izquierda, tocando la esquina izquierda de la pantalla";
			tutorialStep3 = "Fácil, ¿verdad? Vamos a probar otros movimientos. Deslize arriba y mantenga presionado para subir rápido";
			tutorialStep4 = "Usted puede deslizar abajo y mantener presionado también para bajar";
			tutorialStep5 = "Ahora que aprendieron a volar, hujam de las líneas rojas. Ellas van cortarlo";
			tutorialGotCut = "Vamos probar de nuevo, huja lo más lejos posible";
			// In this branch the "\n" sits in tutorialStep6 rather than in tutorialStep5.
			tutorialStep6 = "Bueno, eso estuvo cerca! Mira, una cometa con la línea blanca.\nMantenga su area de corte, cerca de la area de corte dela";
			tutorialStep7 = "Rápido! La cometa está cayendo. Passe la area de corte en su rabiola para pegarla!";
			tutorialStep8 = "Bueno! Toquela para agarrarla para usted!";
			tutorialKiteFell = "Has perdido la cometa, pero no se preocupe, probe de nuevo";
			tutorialEnd = "Ahora que ya sabe cómo jugar, viaje por el mundo y recorte todas las cometas que puder";
			
			txtHaveNoKiteToPlay = "Usted debe tener por\nlo menos una cometa para\ningressar en el evento";
			
			txtEventLostAllKitesTitle = "Fin de juego";
			txtEventLostAllKitesDescr = "No tienes más cometas para continuar.";
			txtDoYouWantToContinue = "¿Quieres seguir con\notra cometa?";
			btYes = "Si";
			btNo = "No";
			eventOver = "Fin de juego";
			prizesTitle = "Te has ganado premios!";
			txtPromo = "Gracias por la actualización de su versión del juego 1.0.\nTenemos algunos regalos para usted.";

			txtHaveNoKiteToPlayOnline = "Tienes que ter ao menos un cometa para jugar online";

			btTryAgain = "Inténtalo\nde nuevo";

			//Online
			txtTryingConnection = "Intentando conexión...";
			txtConnectionFailed = "La conexión falló";
			txtConnect = "Conectar";
			txtChooseServer = "Seleccione su región";
			serverBrazil = "Brasil";
			serverUsWest = "EE.UU. Oeste";
			serverUsEast = "EE.UU. Este";
			serverCanada = "Canadá";
			serverEurope = "Europa";
			serverAsia = "Asia";
			serverAustralia = "Australia";
			serverJapan = "Japón";
			txtDisconnect = "Usted ha sido desconectado";
			txtSelectKite = "Seleccione su cometa";
			
			btStart = "Empezar";
			btCreate = "Crear";
			btJoin = "Unirse";
			roomNameHold = "Nombre de la sala";
			
			txtQuickMatch = "Partida rápido";
			descrQuickMatch = "Haga clic y juega!";
			
			txtCustomMatch = "Partida personalizada";
			descrCustomMatch = "Crea una sala para jugar con\nsus amigos!";

			txtContinueAnotherKite = "¿Continuar?";
			onlineGameOver = "Terminaron\nsus cometas";

			txtChamp = "Reglas!";
			txtWinner = "Campeón"; txtNextMatch = "Próxima partida";
			txtWaitingNewMatch = "A la espera de\nuna nueva partida...";
			txtWinner = "Campeón";
			
			// These fragments follow the same pattern, so "La sala '" + "Lobby" + "' no existe."
			// gives "La sala 'Lobby' no existe.".
			txtTheRoom = "La sala '";
				roomDoesntExist = "' no existe.";
				roomAlreadyExist = "' já existe.";
				roomIsFull = "' está lotada.";
				roomUnnamed = "La sala no tiene nombre.";

			// Ends with a colon and no trailing space, matching the other two branches.
			mode = "Record en el modo batalla:";
			play = "JUGAR";
		}
	}
}
