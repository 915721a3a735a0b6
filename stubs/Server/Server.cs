// Stand-in for the company's web services (.ashx handlers): each handler that the app calls is
// served by its file name, whatever folders stand before it, with answers computed from the data in
// a JSON file and the code asked for. Days in the file count from today. Changes stay in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace MelnoVio.Server
{
    public class Data
    {
        public List<Customer> Customers;
        public List<Draw> Draws;
        public News News;
    }

    public class Customer
    {
        public string Code, Name, Id, Phone, PictureFile;
        public int Expire;
        public List<Ticket> Tickets = new List<Ticket>();
        public List<Fill> Fills = new List<Fill>();
        public Draw Prize;
    }

    public class Ticket
    {
        public int Number, Expires;
    }

    public class Fill
    {
        public int Day, Tickets;
        public string Reciept;
        public double Liters;
    }

    public class Draw
    {
        public int Day, Ticket;
        public string Gift, Name;
    }

    public class News
    {
        public string Title, Post;
    }

    public static class Server
    {
        static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };

        public static void Main(string[] args)
        {
            Start(args[0], args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "data.json")).WaitForShutdown();
        }

        /// <summary>
        /// Listens on the address given (port 0 takes a free one: app.Urls tells which).
        /// </summary>
        public static WebApplication Start(string url, string dataFile)
        {
            var data = JsonSerializer.Deserialize<Data>(File.ReadAllText(dataFile), json);
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            var app = builder.Build();
            app.Urls.Add(url);
            app.MapGet("/{**path}", (string path, string code) =>
            {
                lock (data)
                {
                    return Answer(data, Path.GetFileName(path), code);
                }
            });
            app.Start();
            return app;
        }

        static string Date(int days) => DateTime.Today.AddDays(days).ToString("dd/MM/yyyy");

        static IResult Answer(Data data, string handler, string code)
        {
            var customer = data.Customers.FirstOrDefault(c => c.Code == code) ?? new Customer();
            var held = data.Draws.Where(d => d.Day <= 0);
            switch (handler)
            {
                case "userdata.ashx":
                    return Results.Text(customer.Code == null ? "Code:" : $"Name:{customer.Name}|Id:{customer.Id}|Code:{customer.Code}|Expire:{DateTime.Today.AddDays(customer.Expire):yyyy-MM-dd}|Phone:{customer.Phone}|PictureFile:{customer.PictureFile}");
                case "customers.ashx":
                    return Results.Text($"Name:{customer.Name}|Laxeia:{customer.Tickets.Count}|Gemismata:{customer.Fills.Count}|Kliroseis:{held.Count()}|Code:{customer.Code}");
                case "claims.ashx":
                    var prize = customer.Prize;
                    return Results.Text(prize == null ? "Ticket:-" : $"mDate:{Date(prize.Day)}|Ticket:{prize.Ticket}|Gift:{prize.Gift}");
                case "claimgift.ashx":
                case "unwanted.ashx":
                    if (customer.Prize == null)
                        return Results.Text("Κανένα δώρο σε αναμονή");
                    if (handler == "claimgift.ashx")
                        customer.Tickets.Clear();
                    customer.Prize = null;
                    return Results.Text("OK");
                case "news.ashx":
                    return Results.Text(data.News == null ? "" : $"Title:{data.News.Title}|Post:{data.News.Post}");
                case "future.ashx":
                case "kliroseis.ashx":
                    var draws = handler == "future.ashx" ? data.Draws.Except(held) : held;
                    return Results.Json(draws.Select(d => new { Created = Date(d.Day), d.Gift, d.Name, d.Ticket }), json);
                case "gemismata.ashx":
                    return Results.Json(customer.Fills.Select(f => new { Created = Date(f.Day), f.Reciept, f.Tickets, f.Liters }), json);
                case "laxeia.ashx":
                    return Results.Json(customer.Tickets.Select(t => new { Ticket = t.Number }), json);
                case "getreds.ashx":
                    return Results.Text($"Reds:{customer.Tickets.Count(t => t.Expires <= 7)}|Yellows:{customer.Tickets.Count(t => t.Expires > 7 && t.Expires <= 30)}");
                default:
                    return Results.NotFound();
            }
        }
    }
}
