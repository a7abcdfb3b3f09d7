/*
 * Holds UI strings keyed by short ids, filled from the device language. Ukrainian gets one table,
 * Russian and Belarusian share a second, and all other languages fall back to English. The static
 * constructor runs Init before first use, GetText reads the table afterwards, and calling Init
 * again rebuilds it.
 */
using UnityEngine;
using System.Collections.Generic;

public static class LocalManager
{
	/// <summary>
	/// Each language branch adds the same nineteen keys, so a new key must go into all three
	/// branches or the other languages fall through to the error text.
	/// </summary>
	private static Dictionary<string, string> local = new Dictionary<string, string>();

	static LocalManager () { Init (); }
	
	public static void Init ()
	{
		// A new dictionary is required because Add throws on a duplicate key, so refilling the old
		// one on a second Init call would fail.
		local = new Dictionary<string, string>();
		if (Application.systemLanguage == SystemLanguage.Ukrainian)
		{
			
			local.Add("ourgame", "Нашi iгри");
			local.Add("seectside", "Оберiть сторону");
			local.Add("close", "Закрити");
			local.Add("selectatack", "Оберiть\nпункт нападу");
			local.Add("win", "Перемога");
			local.Add("lose", "Поразка");
			local.Add("addsmsg", "Бажаете вимкнути рекламу?");
			local.Add("closeadds", "Закрити");
			local.Add("buy_adds", "Сховати. Нiколи не виводити рекламу");
			local.Add("beck", "Назад");
			local.Add("statistic", "Статистика");
			local.Add("s_play_lvl", "Битв проведено");
			local.Add("s_win", "Перемог");
			local.Add("s_lose", "Поразок");
			local.Add("s_kill", "Ворогiв вбито");
			local.Add("s_tower_get", "Веж захоплено");
			local.Add("s_tower_lose", "Веж втрачено");
			local.Add("s_tower_all", "Всього захоплено");			
			local.Add("t_move", "Вiдправ вiйська для захоплення ворожих веж");
		}
		else if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Belarusian)
		{
			local.Add("ourgame", "Наши игры");
			local.Add("seectside", "Выберите сторону");
			local.Add("close", "Закрыть");
			local.Add("selectatack", "Выберите точку\nнападения");
			local.Add("win", "Победа");
			local.Add("lose", "Поражение");
			local.Add("addsmsg", "Хотите отключить рекламу ?");
			local.Add("closeadds", "Закрыть");
			local.Add("buy_adds", "Отключить\nнавсегда");
			local.Add("beck", "Назад");
			local.Add("statistic", "Статистика");
			local.Add("s_play_lvl", "Сражений проведено");
			local.Add("s_win", "Побед");
			local.Add("s_lose", "Поражений");
			local.Add("s_kill", "Убито врагов");
			local.Add("s_tower_get", "Захвачено башен");
			local.Add("s_tower_lose", "Потеряно башен");
			local.Add("s_tower_all", "Захвачено всего");
			local.Add("t_move", "Отправь свои войска на захват вражеских башен");			
		}
		else
		{
			local.Add("ourgame", "Our games");
			local.Add("seectside", "Choose your side");
			local.Add("close", "Close");
			local.Add("selectatack", "Choose the\nattack point");
			local.Add("win", "Victory");
			local.Add("lose", "Defeat");
			local.Add("addsmsg", "Do you want to turn of the advertisement?");
			local.Add("closeadds", "Close");
			local.Add("buy_adds", "Hide. Never show again.");
			local.Add("beck", "Beck");
			local.Add("statistic", "Statistics");
			local.Add("s_play_lvl", "Battles");
			local.Add("s_win", "Victories");
			local.Add("s_lose", "Defeats");
			local.Add("s_kill", "Enemies killed");
			local.Add("s_tower_get", "Towers captured");
			local.Add("s_tower_lose", "Towers lost");
			local.Add("s_tower_all", "Total captures");	
			local.Add("t_move", "Send your troops to capture enemy towers");
		}
	}
	
	public static string GetText (string text_name)
	{		
		// The lookup is case-sensitive, so a key that differs only in case from a stored one falls
		// through to the error text.
		if (local.ContainsKey(text_name))
		{
			return local[text_name];
		}
		// A missing key returns its name with a prefix, so GetText("foo") gives "error foo" and
		// shows on screen instead of throwing.
		return "error " + text_name;
	}	
}
