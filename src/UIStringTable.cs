/*
 * Serves interface texts in the current language from a fixed table built in the static
 * constructor. textTable holds one string array per language, indexed by the numeric value of
 * UILanguage. Get reads the current array by the numeric value of UIStringID. Setting UILanguage
 * points currentTable at another row. Widgets that already copied a string keep the old text until
 * they read it again.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.UI;

namespace RALRALOR
{
    public static class UIStringTable
    {
        /// <summary>
        /// The row of textTable for currentLanguageId. The static constructor sets it, so Get works
        /// before any language is chosen.
        /// </summary>
        static string[] currentTable;
        /// <summary>
        /// English from the static constructor until the property is set.
        /// </summary>
        static UILanguage currentLanguageId;

        /// <summary>
        /// Looks the id up by its number, so UIStringID values must follow the order of the strings
        /// in each row. An id past the 17 entries throws IndexOutOfRangeException.
        /// </summary>
        public static string Get(UIStringID id)
        {
            return currentTable[(int)id];
        }

        public static UILanguage UILanguage
        {
            get
            {
                return currentLanguageId;
            }
            set
            {
                // Assigning the language already in use returns at once and leaves the table as it
                // is.
                if (currentLanguageId == value) return;

                currentLanguageId = value;
                // The language number picks the row, so only values 0 to 2 have texts here; any
                // other value throws IndexOutOfRangeException.
                currentTable = textTable[(int)currentLanguageId];
            }
        }

        /// <summary>
        /// Read only by the static constructor.
        /// </summary>
        static UILanguage defaultLanguageId;
        /// <summary>
        /// Rows are English, German and French in that order, and each holds 17 strings in the same
        /// order. First come 5 general texts, then 6 help texts as heading and body pairs, then 6
        /// more texts. A row that is shorter or reordered gives wrong or missing texts for that
        /// language.
        /// </summary>
        static string[][] textTable;
        static UIStringTable()
        {
            // The static constructor runs before any member is first used, so the table and the
            // default language are in place before Get or the property is reached.
            textTable = new string[][] {
            //UILanguage.English
            new string[]{
//											global
                		"taget time"                                               ,
                		"your time"                                                ,
                		"horror shop"                                              ,
						"purchase"                                                 ,
						"okay"                                                     ,
//                                              help
                		"controls"                                               ,
						"It is controlled by the arrow keys. It allows you to move the ball left or right. When activated, motion sensor, you can also control the ball by moving your PlayStation®Mobile-compatible Devices."                         ,
                		"play / pause"                                          ,
						"You can pause the game using the START button at any time. In the menu that appears, you can then confirm exit with the X button or resume the game with the O button."                     ,
                		"help"             ,
						"The displayed icons contain a small icon to indicate the appropriate button. So the game starts, for example, when you press the O button on the home screen. The little horror shop, to buy other unique balls is reachable via the □ button. Your purchased In-App Purchasable product, can you select before starting the game, with the ball selection. If you use the on-screen controller (OSC), it may be necessary to disable or enable him with the OSC display on/off button. The Motion Control, can turn off or on using the X button."                                           ,
//											more
                		"ball selection" ,
                		"New level unlocked."                                               ,
						"level overview"                                                 ,
						"Values"                                                     ,
						"name"  ,
						"price"      
            },
            //UILanguage.German
            new string[]{
//											global
                		"Ziel Zeit"                                               ,
                		"Ihre Zeit"                                                ,
                		"Horror-Laden"                                              ,
						"kaufen"                                                 ,
						"Okay"                                                     ,
//                                              help
                		"Steuerung"                                               ,
						"Die Steuerung erfolgt über die Richtungstasten. Sie können damit die Kugel nach links oder rechts bewegen. Bei aktiviertem Motion Sensor können Sie ebenfalls den Ball durch Bewegung Ihres PlayStation®Mobile-compatible Devices steuern."                         ,
                		"Start / Pause"                                          ,
						"Sie können das Spiel jederzeit per START-Taste pausieren. Im angezeigten Menü können Sie dann das Beenden mit der X-Taste bestätigen oder mit der O-Taste das Spiel fortsetzen."                     ,
                		"Hilfe"             ,
						"Die angezeigten Symbole, enthalten immer ein kleines Piktogramm als Hinweis auf die entsprechende Taste. So startet das Spiel zum Beispiel, wenn Sie auf dem Startbildschirm die O-Taste betätigen. Den kleinen Horror Shop, zum Kauf anderer einzigartiger Bälle erreichen Sie analog über die □-Taste.  Ihre erworbenen In-App Purchasable product, können sie dann vor dem Start des Spiels, über die Ball Auswahl auswählen. Sollten Sie den on-screen controller (OSC) benutzen, ist es eventuell nötig, Ihn per OSC display on/off button zu deaktivieren bzw. aktivieren. Die Motion Steuerung können Sie per X-Taste an bzw. ausschalten."                                           ,
//											more
                		"Ball Auswahl" ,
                		"Neues Level freigeschaltet."                                               ,
						"Level Übersicht"                                                 ,
						"Werte"                                                     ,
						"Name"  ,
						"Preis"      
            },
            //UILanguage.French
            new string[]{
//											global
                		"Cible temps"                                               ,
                		"votre temps"                                                ,
                		"boutique d'horreur"                                              ,
						"acheter"                                                 ,
						"ok"                                                     ,
//                                              help
                		"commandes"                                               ,
						"Il est commandé par les touches fléchées. Il vous permet de déplacer le ballon a gauche ou a droite. Lorsqu'il est activé, le capteur de mouvement, vous pouvez également contrôler la balle en déplaçant vos PlayStation®Mobile-compatible Devices."                         ,
                		"start / pause"                                          ,
						"Pour mettre en pause le jeu, appuyer sur la touche START. Dans le menu affiché,vous pouvez alors confirmer la sortie avec la touche X ou reprendre le jeu avec la touche O."                     ,
                		"Aide"             ,
						"Les icônes affichées, contient toujours une petite icône pour indiquer le bouton approprié. Le jeu commence, par exemple, lorsque vous appuyez sur l'écran d'accueil sur la touche O. La petite boutique d'horreur, pour acheter d'autres ballons uniques, peut être atteint par la touche □. Votre In-App Purchasable product acheté peut avant le début du jeu être sélectionné grâce aux touches de sélection de balle. Si vous utiliser le on-screen controller (OSC), il peut être nécessaire de désactiver ou d'activer l'affichage par OSC display on/off button. Le Motion Control, vous pouvez activer ou désactiver l'aide de la touche X. "                                           ,
//											more
                		"sélection de balle" ,
                		"Unlocked nouveau niveau."                                               ,
						"Aperçu du niveau"                                                 ,
						"valeurs"                                                     ,
						"Nom"  ,
						"prix"      
            }
            };

            defaultLanguageId = UILanguage.English;
            currentLanguageId = defaultLanguageId;

            // Sets the row directly because the property setter would return early here, the
            // language already being English.
            currentTable = textTable[(int)currentLanguageId];
        }
    }
}
