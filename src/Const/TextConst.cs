/*
 * Holds the localized UI strings TEXT_1 to TEXT_6 as static fields and fills them for the device
 * language. InitLanguage reads Application.systemLanguage and calls one per-language Init method,
 * and each of those assigns all six fields. The fields stay null until it runs; Client.Init calls
 * it before any asset or config loading starts. Calling it again simply overwrites the fields, and
 * languages without their own method fall back to English.
 */
using UnityEngine;

namespace Game.Const
{
	/// <summary>
	/// 文本信息
	/// </summary>
	public class TextConst
	{
		
		/// <summary>
		/// 恢复购买
		/// (简)恢复购买
		/// (繁)恢復購買
		/// (韩)구매 복원
		/// (葡)Restaurar compras
		/// (法)Restaurer les achats intégrés
		/// (日)購入を復元
		/// (俄)Восстановить покупки
		/// (西)Restaurar compras
		/// (印尼)Pulihkan Pembelian
		/// (瑞)Återställ köp
		/// (意)Ripristina acquisti
		/// </summary>
		public static string TEXT_1;
		
		/// <summary>
		/// 购买
		/// (简)购买
		/// (繁)購買
		/// (韩)구매
		/// (葡)Comprar
		/// (法)Acheter
		/// (日)購入
		/// (俄)Купить
		/// (西)Comprar
		/// (印尼)Beli
		/// (德)Kaufen
		/// (瑞)Köp
		/// (意)Acquista
		/// </summary>
		public static string TEXT_2;
		
		/// <summary>
		/// 请输入你的出生年份以继续
		/// Please verify your year of birth to continue
		/// </summary>
		public static string TEXT_3;
		
		/// <summary>
		/// 该信息仅用于年龄验证并不会被存储
		/// This information is only used for age verification and is never stored
		/// </summary>
		public static string TEXT_4;
		
		/// <summary>
		/// 解锁全部
		/// Unlock all
		/// </summary>
		public static string TEXT_5;
		
		/// <summary>
		/// 区域中文名称
		/// </summary>
		public static string TEXT_6;
		
		/// <summary>
		/// Instances hold no state; every field and Init method is static.
		/// </summary>
		public TextConst()
		{
		}
		
		/// <summary>
		/// Compares systemLanguage against each case in order and takes the first match. Both
		/// SystemLanguage.Chinese and ChineseSimplified lead to simplified text.
		/// </summary>
		public static void InitLanguage()
		{
			//简体中文
			if(Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified)
			{
				InitChineseSimplified();
			}
			else if(Application.systemLanguage == SystemLanguage.ChineseTraditional)
			{
				// Only ChineseTraditional selects traditional characters.
				InitChineseTraditional();
			}
			else if(Application.systemLanguage == SystemLanguage.Danish)
			{
				InitDanish();
			}
			else if(Application.systemLanguage == SystemLanguage.Dutch)
			{
				InitDutch();
			}
			else if(Application.systemLanguage == SystemLanguage.Finnish)
			{
				InitFinnish();
			}
			else if(Application.systemLanguage == SystemLanguage.French)
			{
				InitFrench();
			}
			else if(Application.systemLanguage == SystemLanguage.German)
			{
				InitGerman();
			}
			else if(Application.systemLanguage == SystemLanguage.Indonesian)
			{
				InitIndonesian();
			}
			else if(Application.systemLanguage == SystemLanguage.Italian)
			{
				InitItalian();
			}
			else if(Application.systemLanguage == SystemLanguage.Japanese)
			{
				InitJapanese();
			}
			else if(Application.systemLanguage == SystemLanguage.Korean)
			{
				InitKorean();
			}
			else if(Application.systemLanguage == SystemLanguage.Portuguese)
			{
				InitPortuguese();
			}
			else if(Application.systemLanguage == SystemLanguage.Russian)
			{
				InitRussian();
			}
			else if(Application.systemLanguage == SystemLanguage.Spanish)
			{
				InitSpanish();
			}
			else if(Application.systemLanguage == SystemLanguage.Swedish)
			{
				InitSwedish();
			}
			else if(Application.systemLanguage == SystemLanguage.Turkish)
			{
				InitTurkish();
			}
			else
			{
				// Any language not listed above, including Unknown, ends here and gets English.
				InitEnglish();
			}
		}
		
		/// <summary>
		/// Simplified Chinese strings for all six fields.
		/// </summary>
		private static void InitChineseSimplified()
		{
			TEXT_1 = @"恢复购买";
			TEXT_2 = @"购买";
			TEXT_3 = @"请输入你的出生年份以继续";
			TEXT_4 = @"该信息仅用于年龄验证并不会被存储";
			TEXT_5 = @"解锁全部";
			// The five area names share one string, separated by full-width commas.
			TEXT_6 = @"普通科室，洗衣房，婴儿护理层，实验室&治疗层，户外";
		}
		
		/// <summary>
		/// Traditional Chinese strings, with the same five areas written in traditional characters.
		/// </summary>
		private static void InitChineseTraditional()
		{
			TEXT_1 = @"恢復購買";
			TEXT_2 = @"購買";
			TEXT_3 = @"請輸入你的出生年份以繼續";
			TEXT_4 = @"該信息僅用於年齡驗證並不會被存儲";
			TEXT_5 = @"解鎖全部";
			TEXT_6 = @"普通科室，洗衣房，嬰兒護理層，實驗室&治療層，戶外";
		}
		
		/// <summary>
		/// English for all six fields. It is also the fallback for every unlisted language, and
		/// several other methods reuse some of these texts.
		/// </summary>
		private static void InitEnglish()
		{
			TEXT_1 = @"Restore purchases";
			TEXT_2 = @"Buy";
			TEXT_3 = @"Please verify your year of birth to continue";
			TEXT_4 = @"This information is only used for age verification and is never stored";
			TEXT_5 = @"Unlock all";
			TEXT_6 = @"General Departments, Laundry, Baby Care Floor, Lab & Treatment Floor, Outdoor";
		}
		
		/// <summary>
		/// Danish for TEXT_1 to TEXT_5. TEXT_6 is the English area list.
		/// </summary>
		private static void InitDanish()
		{
			TEXT_1 = @"Gendan køb";
			TEXT_2 = @"Køb";
			TEXT_3 = @"Bekræft venligst dit fødselsår for at fortsætte";
			TEXT_4 = @"Denne information bruges kun til aldersverificering og opbevares aldrig";
			TEXT_5 = @"Lås op alle";
			TEXT_6 = @"General Departments, Laundry, Baby Care Floor, Lab & Treatment Floor, Outdoor";
		}
		
		/// <summary>
		/// Dutch strings for all six fields.
		/// </summary>
		public static void InitDutch()
		{
			TEXT_1 = @"Herstel aankopen";
			TEXT_2 = @"Kopen";
			TEXT_3 = @"Kies je geboortejaar om verder te gaan";
			TEXT_4 = @"De informatie wordt alleen gebruikt om je leeftijd te controleren en wordt niet opgeslagen";
			TEXT_5 = @"Ontgrendel alles";
			TEXT_6 = @"algemene afdelingen, wasserette, afdeling babyverzorging, lab &behandelingsafdeling, buiten";
		}
		
		/// <summary>
		/// Finnish for TEXT_3 to TEXT_6. TEXT_1 and TEXT_2 are the English texts.
		/// </summary>
		public static void InitFinnish()
		{
			TEXT_1 = @"Restore purchases";
			TEXT_2 = @"Buy";
			TEXT_3 = @"Jatka vahvistamalla syntymävuotesi";
			TEXT_4 = @"Tätä tietoa käytetään ainoastaan iän varmistamiseen| eikä sitä tallenneta";
			TEXT_5 = @"Avaa kaikki";
			TEXT_6 = @"yleiset osastot, pyykkitupa, vauvojen hoitokerros, laboratorio ja toimenpidehuone, ulkotilat";
		}
		
		/// <summary>
		/// French strings for all six fields.
		/// </summary>
		public static void InitFrench()
		{
			TEXT_1 = @"Restaurer les achats intégrés";
			TEXT_2 = @"Acheter";
			TEXT_3 = @"Veuillez vérifier votre année de naissance pour continuer";
			TEXT_4 = @"Cette information est uniquement utilisée pour la vérification de l'âge et elle n'est jamais stockée";
			TEXT_5 = @"Débloquer tout";
			TEXT_6 = @"Classe d’hospitalisation normale, Buanderie, Étage pédiatrique, Étage laboratoire et traitement, Extérieur";
		}
		
		/// <summary>
		/// German strings for all six fields.
		/// </summary>
		public static void InitGerman()
		{
			TEXT_1 = @"Käufe wiederherst";
			TEXT_2 = @"Kaufen";
			TEXT_3 = @"Bitte bestätigen sie ihr Geburtsjahr zum Fortfahren";
			TEXT_4 = @"Diese Daten werden nur zur Verifikation genutzt und niemals gespeichert";
			TEXT_5 = @"Schalte alle frei";
			TEXT_6 = @"allgemeine Stationen, Wäscherei, Säuglingspflegeabteilung, Labor- & Behandlungsgeschoss, Umwelt";
		}
		
		/// <summary>
		/// Indonesian strings for all six fields.
		/// </summary>
		public static void InitIndonesian()
		{
			TEXT_1 = @"Pulihkan Pembelian";
			TEXT_2 = @"Beli";
			TEXT_3 = @"Mohon verifikasikan tahun kelahiran Anda untuk melanjutkan";
			TEXT_4 = @"Informasi ini hanya digunakan untuk verifikasi usia dan tidak akan disimpan";
			TEXT_5 = @"Buka kunci semua";
			TEXT_6 = @"Departemen Umum, Binatu, Lantai Perawatan Bayi, Lantai Laboratorium & Pengobatan, Tempat Terbuka";
		}
		
		/// <summary>
		/// Italian strings for all six fields.
		/// </summary>
		public static void InitItalian()
		{
			TEXT_1 = @"Ripristina acquisti";
			TEXT_2 = @"Acquista";
			TEXT_3 = @"Per continuare| verifica il tuo anno di nascita";
			TEXT_4 = @"Questa informazione viene utilizzata solo per la verifica dell'età e non viene mai memorizzata";
			TEXT_5 = @"Sblocca tutto";
			TEXT_6 = @"Dipartimenti Generali, Lavanderia, Piano Assistenza Bambino, Piano Laboratorio e Terapia, All’aperto";
		}
		
		/// <summary>
		/// Japanese strings for all six fields.
		/// </summary>
		public static void InitJapanese()
		{
			TEXT_1 = @"購入を復元";
			TEXT_2 = @"購入";
			TEXT_3 = @"続行するには、生まれたとしを にんしょうする必要があります";
			TEXT_4 = @"この情報はねんれいにんしょう目的のみで使用され、保存されることはありません";
			TEXT_5 = @"すべてのロックを解除する";
			TEXT_6 = @"一般部、洗濯室、ベビーケア層、研究室および治療層、屋外";
		}
		
		/// <summary>
		/// Korean for TEXT_1, TEXT_2, TEXT_5 and TEXT_6. TEXT_3 and TEXT_4 are the English texts.
		/// </summary>
		public static void InitKorean()
		{
			TEXT_1 = @"구매 복원";
			TEXT_2 = @"구매";
			TEXT_3 = @"Please verify your year of birth to continue";
			TEXT_4 = @"This information is only used for age verification and is never stored";
			TEXT_5 = @"모두 잠금 해제";
			TEXT_6 = @"진료과, 세탁실, 베이비 케어실, 검사 및 치료실, 야외";
		}
		
		/// <summary>
		/// Portuguese strings for all six fields.
		/// </summary>
		public static void InitPortuguese()
		{
			TEXT_1 = @"Restaurar compras";
			TEXT_2 = @"Comprar";
			TEXT_3 = @"Favor verificar o seu ano de nascimento para continuar";
			TEXT_4 = @"Esta informação é utilizada apenas para verificar a sua idade e nunca é guardada";
			TEXT_5 = @"Desbloquear todos";
			TEXT_6 = @"Departamentos Gerais, Lavandaria, Piso de Cuidados para Bebés, Laboratório & Piso de Tratamentos, Exterior";
		}
		
		/// <summary>
		/// Russian strings for all six fields.
		/// </summary>
		public static void InitRussian()
		{
			TEXT_1 = @"Восстановить покупки";
			TEXT_2 = @"Купить";
			TEXT_3 = @"Для продолжения укажите свой год рождения";
			TEXT_4 = @"Данная информация используется для проверки возраста и не сохраняется нами";
			TEXT_5 = @"Разблокировать все";
			TEXT_6 = @"Общие отделения,Прачечная,Детское отделение,Лаборатория и терапевтическое отделение,Улица.";
		}
		
		/// <summary>
		/// Spanish strings for all six fields.
		/// </summary>
		public static void InitSpanish()
		{
			TEXT_1 = @"Restaurar compras";
			TEXT_2 = @"Comprar";
			TEXT_3 = @"Indica tu año de nacimiento para poder continuar";
			TEXT_4 = @"Esta información es utilizada únicamente para comprobar la edad";
			TEXT_5 = @"Desbloquear todo";
			TEXT_6 = @"Departamentos Generales, Lavandería, Planta de Guardería Infantil, Planta de Laboratorios y Tratamientos, Exteriores.";
		}
		
		/// <summary>
		/// Swedish for every field except TEXT_5, which is the English text.
		/// </summary>
		public static void InitSwedish()
		{
			TEXT_1 = @"Återställ köp";
			TEXT_2 = @"Köp";
			TEXT_3 = @"Vänligen bekräfta ditt födelseår för att fortsätta";
			TEXT_4 = @"Denna uppgift används endast för åldersverifiering och lagras aldrig";
			TEXT_5 = @"Unlock all";
			TEXT_6 = @"Allmänna avdelningen, tvättstuga, barnvårdslag, laboratorie- och behandlingslager, utomhus";
		}
		
		/// <summary>
		/// Turkish strings for all six fields.
		/// </summary>
		public static void InitTurkish()
		{
			TEXT_1 = @"Satın Alınanı Yükle";
			TEXT_2 = @"Satın Al";
			TEXT_3 = @"Devam etmek için lütfen doğum tarihini gir";
			TEXT_4 = @"Bu bilgi sadece yaş onayı için kullanılmaktadır ve asla kaydedilmez";
			TEXT_5 = @"Tümünü aç";
			TEXT_6 = @"Genel Bölümler, Çamaşırhane, Bebek Bakım Katı, Laboratuvar ve Tedavi Katı, Dış mekân";
		}
	}
}
